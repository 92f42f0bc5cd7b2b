using UnityEngine;
public class ADS_Manager : MonoBehaviour
{
    public string zoneString_Android;
    private void Start() { AdColony.Configure(zoneString_Android); }
    public void Video_Play(System.Action<bool> Finished) { AdColony.ShowVideoAd(zoneString_Android, Finished); }
}
