using UnityEngine;
using UnityEngine.Advertisements;
public class UnityAdsDemoRobust : MonoBehaviour
{
    public ADS_Manager ADSMgr;
    // GameManger's Show_ADS waits for "ADS_On": 1 when the video was watched to the end, 2 otherwise.
    public void ADS_Show()
    {
        if (Advertisement.isReady("rewardedVideoZone")) { Advertisement.Show("rewardedVideoZone", new ShowOptions { resultCallback = Result => ADS_Result(Result == ShowResult.Finished) }); }
        else { ADSMgr.Video_Play(ADS_Result); }
    }
    private void ADS_Result(bool Finished) { PlayerPrefs.SetInt("ADS_On", Finished ? 1 : 2); }
}
