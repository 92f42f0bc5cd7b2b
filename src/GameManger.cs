/*
 * Runs the game from one MonoBehaviour. Start restores saved prefs and may show a house-ad popup.
 * Update turns mouse presses and the Android back key into menu actions or a shot, and coroutines
 * sequence each round. State lives in GS together with which panels are active, and most handlers
 * check both before acting. The public Target_Hit scores a hit, after which Hit_Effect respawns
 * the ball and, once Target_List is empty, builds the next wave from the pool. Over either spends
 * a spare life or ends the run, and Score_Save persists the results, reports them to Google Play
 * Games and chooses between the rating prompt and an interstitial.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GoogleMobileAds.Api;
using CompleteProject;
public class GameManger : MonoBehaviour
{
    /// <summary>
    /// Shared scratch builder for label text; every use clears it with Remove(0, Length) first, so
    /// only one text is built in it at a time.
    /// </summary>
    public System.Text.StringBuilder String_Sum = new System.Text.StringBuilder();
    public GameState GS; public UnityAdsDemoRobust ADS; public Camera SubCamera;
    public Transform Ball_Transform, Direction_Transform, My_ADS_Scale_Transform, My_ADS_Close_Transform;
    public Transform[] Wall_Transform;
    public Rigidbody2D Ball_Rigidbody; public AnimationCurve Game_Curve;
    public TweenPosition Planet_Position_Tween, Camera_Position_Tween, Evaluation_Position_Tween;
    public TweenRotation Direction_Rotation_Tween, Ball_Rotation_Tween;
    public TweenScale Planet_Scale_Tween, Effect_Start_Scale_Tween, Effect_Ball_Scale_Tween;
    public TweenAlpha Score_Alpha_Tween, Alert_Alpha_Tween, Effect_Start_Alpha_Tween, Effect_Ball_Alpha_Tween, Evaluation_Alpha_Tween;
    public TweenAlpha[] Perferct_Alpha_Tween;
    public UISprite Sound_UI, Exit_UI, Network_UI;
    public UISprite[] Life_UI, Evaluation_UI;
    public GameObject Start_Object, Aid_Object, Main_Object, Stop_Object, Game_Object, Network_Object, Exit_Object, Black_Object, Evaluation_Object;
    public GameObject Evaluation_Thanks_Object, Trail_Object, Ball_Object, Target_Object, My_ADS_Object, Planet_Object;
    public BoxCollider2D My_ADS_Collider;
    /// <summary>
    /// Slot 0 holds the press raycast and slot 1 the release raycast; ClickPosProcUp compares them
    /// to tell a click from a drag.
    /// </summary>
    private RaycastHit2D[] hit = new RaycastHit2D[2];
    private TweenScale Button_Scale_Tween;
    private MemoryPool pool = new MemoryPool();
    /// <summary>
    /// Once any perfect lands, Perferct stays true for the rest of the run, and only Game_Play
    /// clears it. ADS_Event limits the revive-video offer to once per run. ADS_Ready gates all
    /// input in Update until the startup popup is settled.
    /// </summary>
    private bool Audio_On, Perferct, Back_Bt_Down, ADS_Event, ADS_Ready, Evaluation_On;
    /// <summary>
    /// Only Alert[0] is read here: it latches the new-best flash so it plays once per run, and
    /// Game_Play clears every entry.
    /// </summary>
    private bool[] Alert = new bool[4];
    private string Image_Name, destination, Url_Link;
    /// <summary>
    /// Target_New_Number is the size of the next wave. Target_Number is drawn as an index into
    /// Boss_Sprite or Monster_Sprite, depending on whether a boss is being spawned.
    /// </summary>
    public int Target_New_Number, Target_Number, Target_Layer_Number, Trigger_Number;
    public float Target_Level, Screen_Ratio;
    public bool Stop, Target_Boss;
    public Sprite[] Boss_Sprite, Monster_Sprite;
    public UILabel Score_Text, Last_Score_Text; public UILabel[] Best_Text, Perferct_Text;
    public UITexture My_ADS_UI;
    public ParticleSystem[] particle_System;
    public Color[] Particle_Color;
    public AudioSource[] Audio_Play;
    /// <summary>
    /// Life counts spare balls, not total balls: Game_Play sets it to 1, so a run gets one revive
    /// before Over ends it. Target_Boss_HP is both a boss's remaining hits and, between bosses, a
    /// wave counter that triggers a boss when it reaches 4.
    /// </summary>
    private int Score, Best, Combo, Combo_Total, Combo_Continue, Last_Score, Perferct_Number, Over_Number, Play_Number, Evaluation_Number, Evaluation_Score_Number, Life, Target_Boss_HP;
    private float Target_Angle, Ball_Angle, Distance_Angle;
    private System.Collections.Generic.List<int> Touch_List = new System.Collections.Generic.List<int>();
    /// <summary>
    /// Holds the pooled parent objects of the current wave; Hit_Effect builds a new wave only when
    /// this list is empty.
    /// </summary>
    private System.Collections.Generic.List<GameObject> Target_List = new System.Collections.Generic.List<GameObject>();
    public Purchaser InApp; //인앱 결제
    public GoogleAnalyticsV4 googleAnalytics; //구글 Analytics
    /// <summary>
    /// Can be null between the destroy and request steps of the cycle in Score_Save, so every use
    /// checks it first.
    /// </summary>
    private GoogleMobileAds.Api.InterstitialAd interstitial;
    private void Awake() //퍼포먼스 최적화
    {
        Application.targetFrameRate = 60;
        useGUILayout = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Width over height, e.g. 1080x1920 gives 0.5625; Start uses it to place the side walls at
        // x = ±5 × ratio, which is about ±2.81 here.
        Screen_Ratio = (float)Screen.width / Screen.height; //화면비 체크
        // Activates Google Play Games as the Social back end before Start authenticates or any
        // score is reported.
        PlayGamesPlatform.DebugLogEnabled = true; PlayGamesPlatform.Activate(); //게임 서비스 활성화
    }
    /// <summary>
    /// Restores saved settings and stats, fills the target pool, then decides whether input must
    /// wait for the house-ad popup. An Audio pref of 0, or a missing one, means sound on; this
    /// matches the Sound button, which writes 1 for mute.
    /// </summary>
    private void Start()
    {
        //최초 출력 처리
        if (PlayerPrefs.GetInt("Audio") != 0) { Audio_On = false; AudioListener.volume = 0; Sound_UI.spriteName = "Mute"; }
        else { Audio_On = true; AudioListener.volume = 2f; Sound_UI.spriteName = "Sound-on"; }
        // The walls sit symmetrically at ±5 × Screen_Ratio, so the playfield width follows the
        // aspect ratio.
        Wall_Transform[0].position = Vector3.left * Screen_Ratio * 5.0f;
        Wall_Transform[1].position = Vector3.right * Screen_Ratio * 5.0f;
        Best = PlayerPrefs.GetInt("Best");
        // The label format is "B " followed by the best score, e.g. "B 42"; the same string goes
        // to both best-score labels.
        String_Sum.Remove(0, String_Sum.Length); String_Sum.Append("B "); String_Sum.Append(Best);
        Best_Text[0].text = String_Sum.ToString(); Best_Text[1].text = String_Sum.ToString();
        Last_Score = PlayerPrefs.GetInt("Last_Score"); Last_Score_Text.text = Last_Score.ToString();
        Combo_Continue = PlayerPrefs.GetInt("Combo_Continue");
        // The Combo_Max key stores the lifetime perfect count, while Combo_Continue holds the
        // longest streak.
        Combo_Total = PlayerPrefs.GetInt("Combo_Max");
        Play_Number = PlayerPrefs.GetInt("Play_Number");
        Over_Number = PlayerPrefs.GetInt("Over_Number");
        Evaluation_Number = PlayerPrefs.GetInt("Evaluation_Number");
        // Prebuilds five target objects under Game_Object; every wave is then drawn from and
        // returned to this pool through NewItem, RemoveItem and ClearItem.
        pool.Create(Target_Object, 5, Game_Object.transform);
        // On the very first launch the pref is unset, so no popup is tried: the flag is written
        // and input opens at once.
        if (PlayerPrefs.GetInt("First_Game") == 1)
        {
            //내 광고
            Url_Link = PlayerPrefs.GetString("My_ADS_Link"); Image_Name = PlayerPrefs.GetString("My_Image_Name");
            // An empty saved image name means there is no house ad, so input opens immediately.
            if (Image_Name != string.Empty)
            {
                if (PlayerPrefs.GetInt("My_ADS") == 0)
                {
                    StartCoroutine(Image_Show((Texture)Resources.Load(Image_Name)));
                }
                else
                {
                    destination = "file://" + System.IO.Path.Combine(Application.persistentDataPath, Image_Name);
                    WWW www_Image = new WWW(destination);
                    StartCoroutine(Image_Load(www_Image));
                }
            }
            else
            {
                ADS_Ready = true;
            }
        }
        else { PlayerPrefs.SetInt("First_Game", 1); ADS_Ready = true; }
        // Sign-in is tried only when online and not already signed in. GameService runs in the
        // callback whatever the success flag says.
        if (Application.internetReachability != NetworkReachability.NotReachable && Social.localUser.authenticated == false)
        Social.localUser.Authenticate((bool success) => { GameService(); });
        // Loads one interstitial up front; Score_Save later destroys, requests and shows it on its
        // own three-step cycle.
        RequestInterstitial(); //AdMob 인터스티셜 광고 요청
        googleAnalytics.LogEvent("AppLaunch", "AppLaunch", string.Empty, 1); //구글 Analytics
    }
    /// <summary>
    /// Returns to the title screen. It stops aiming, rewinds the planet tweens, sets the ball
    /// idling in a 10-second rotation loop at its rest spot, and hides every other panel. It leaves
    /// Time.timeScale alone, so the Back button restores that itself.
    /// </summary>
    private void State_Start()
    {
        GS = GameState.Start;
        Direction_Rotation_Tween.enabled = false;
        Planet_Position_Tween.ResetToBeginning(); Planet_Position_Tween.enabled = false;
        Planet_Scale_Tween.ResetToBeginning(); Planet_Scale_Tween.enabled = false;
        Planet_Object.SetActive(true);
        Ball_Rotation_Tween.duration = 10; Ball_Rotation_Tween.from.z = 0; Ball_Rotation_Tween.style = UITweener.Style.Loop;
        Ball_Rotation_Tween.ResetToBeginning(); Ball_Rotation_Tween.Play();
        Ball_Object.SetActive(true);
        Ball_Transform.localPosition = Vector3.up * 2.15f;
        Start_Object.SetActive(true); Stop_Object.SetActive(false); Aid_Object.SetActive(false); Main_Object.SetActive(false); Black_Object.SetActive(false);
        Exit_Object.SetActive(false); Game_Object.SetActive(false);
    }
    /// <summary>
    /// Setting timeScale back to 1 also lets any scaled-time WaitForSeconds in a paused coroutine
    /// continue.
    /// </summary>
    private void State_Main()
    {
        GS = GameState.Main;
        Main_Object.SetActive(true); Game_Object.SetActive(true); Stop_Object.SetActive(false);
        Stop = false; Time.timeScale = 1.0f;
    }
    /// <summary>
    /// Pausing with timeScale 0 freezes physics and every scaled-time wait, so a Hit_Effect or
    /// Score_Up caught mid-run waits for State_Main.
    /// </summary>
    private void State_Stop()
    {
        GS = GameState.Stop;
        Main_Object.SetActive(false); Game_Object.SetActive(false); Stop_Object.SetActive(true);
        Stop = true; Time.timeScale = 0;
    }
    /// <summary>
    /// Scores a hit on the target transform other, whose parent must carry Target_Move. It compares
    /// the bearing from Direction_Transform to the target with the bearing to the ball, and a gap
    /// under 3 degrees counts as a perfect.
    /// </summary>
    public void Target_Hit(Transform other)
    { 
        // Both bearings come from getAngle, negated. For example, a target at 10° and the ball at
        // 12° give a Distance_Angle of 2, which is a perfect.
        Target_Angle = -getAngle(Direction_Transform.position.x, Direction_Transform.position.y, other.position.x, other.position.y);
        Ball_Angle = -getAngle(Direction_Transform.position.x, Direction_Transform.position.y, Ball_Transform.position.x, Ball_Transform.position.y);
        if (Target_Angle > Ball_Angle) { Distance_Angle = Target_Angle - Ball_Angle; } else { Distance_Angle = Ball_Angle - Target_Angle; }
        if (Audio_On) { Audio_Play[1].Play(); }
        // A non-perfect hit scores 1 and resets Combo. The first perfect of a run scores 5 without
        // raising Combo, and each later perfect raises Combo and scores 3 + Combo: 4, 5, 6 and so
        // on. Perferct stays true after a non-perfect hit, so the next perfect scores 4.
        if (Distance_Angle < 3) //타겟에 PERFECT!
        {
            String_Sum.Remove(0, String_Sum.Length); String_Sum.Append("}");
            if (Perferct) { Combo++; String_Sum.Append(" * "); String_Sum.Append(Combo); Perferct_Number = 3 + Combo; }
            else { Perferct = true; String_Sum.Append(" {"); Perferct_Number = 5; }
            Perferct_Text[0].text = String_Sum.ToString();
            String_Sum.Remove(0, String_Sum.Length); String_Sum.Append("+ ~ "); String_Sum.Append(Perferct_Number); Perferct_Text[1].text = String_Sum.ToString();
            for (int i = 0; i < Perferct_Alpha_Tween.Length; i++) { Perferct_Alpha_Tween[i].ResetToBeginning(); Perferct_Alpha_Tween[i].Play(); }
            // Achievements are only considered when the best streak rises, and the else-if chain
            // reports just the highest tier reached at that moment.
            if (Combo > Combo_Continue)
            {
                Combo_Continue = Combo; PlayerPrefs.SetInt("Combo_Continue", Combo_Continue);
                if (Combo_Continue >= 25) { Social.ReportProgress("ACHIEVEMENT_COMBO_STREAK_25", 100.0, (bool succes) => { }); }
                else if (Combo_Continue >= 20) { Social.ReportProgress("ACHIEVEMENT_COMBO_STREAK_20", 100.0, (bool succes) => { }); }
                else if (Combo_Continue >= 10) { Social.ReportProgress("ACHIEVEMENT_COMBO_STREAK_10", 100.0, (bool succes) => { }); }
                else if (Combo_Continue >= 5) { Social.ReportProgress("ACHIEVEMENT_COMBO_STREAK_5", 100.0, (bool succes) => { }); }
                else if (Combo_Continue >= 3) { Social.ReportProgress("ACHIEVEMENT_COMBO_STREAK_3", 100.0, (bool succes) => { }); }
            }
            // This counts every perfect ever made.
            Combo_Total++; PlayerPrefs.SetInt("Combo_Max", Combo_Total);
            // The total rises by one per perfect, so this highest-tier chain reports each tier as
            // it is crossed.
            if (Combo_Total >= 50) { Social.ReportProgress("ACHIEVEMENT_COMBO_TOTAL_50", 100.0, (bool succes) => { }); }
            else if (Combo_Total >= 40) { Social.ReportProgress("ACHIEVEMENT_COMBO_TOTAL_40", 100.0, (bool succes) => { }); }
            else if (Combo_Total >= 30) { Social.ReportProgress("ACHIEVEMENT_COMBO_TOTAL_30", 100.0, (bool succes) => { }); }
            else if (Combo_Total >= 20) { Social.ReportProgress("ACHIEVEMENT_COMBO_TOTAL_20", 100.0, (bool succes) => { }); }
            else if (Combo_Total >= 10) { Social.ReportProgress("ACHIEVEMENT_COMBO_TOTAL_10", 100.0, (bool succes) => { }); }
        }
        else { Combo = 0; Perferct_Number = 1; }
        Score_Alpha_Tween.ResetToBeginning();  Score_Alpha_Tween.Play();
        // Hides the ball at once; Hit_Effect brings it back 0.6 s later at its rest spot.
        Ball_Object.SetActive(false);
        Transform Target_Parent = other.parent;
        // A boss takes Target_Boss_HP hits; when the count reaches 0 Target_Boss clears, and
        // Hit_Effect then reuses the counter as the wave count.
        if (Target_Boss)
        {
            Target_Boss_HP--;
            if (Target_Boss_HP == 0) { Target_Boss = false; }
            Target_Parent.GetComponent<Target_Move>().Target_Boss_Hit();
        }
        else
        {
            // Ordinary targets vanish when hit. When the parent reports that all its targets are
            // gone, the parent returns to the pool and leaves Target_List, which is what lets
            // Hit_Effect start a new wave.
            other.gameObject.SetActive(false);
            if (Target_Parent.GetComponent<Target_Move>().Target_Object_Length()) //모든 타겟 맞췄을 경우
            {
                Target_Parent.gameObject.SetActive(false);
                pool.RemoveItem(Target_List[Target_List.IndexOf(Target_Parent.gameObject)]);
                Target_List.Remove(Target_Parent.gameObject);
            }
        }
        // Both coroutines run side by side: Score_Up animates the number while Hit_Effect shakes
        // the camera and respawns.
        StartCoroutine("Score_Up");
        StartCoroutine("Hit_Effect");
    }
    /// <summary>
    /// Runs for 0.6 s of scaled time in all: a 0.2 s camera shake, then 0.1 s before the trail
    /// hides and the ball snaps to its rest spot, then 0.3 s before the ball reappears and aiming
    /// resumes.
    /// </summary>
    private System.Collections.IEnumerator Hit_Effect()
    {
        for (int i = 0; i < particle_System.Length; i++) { particle_System[i].Play(); }
        Camera_Position_Tween.ResetToBeginning(); Camera_Position_Tween.Play();
        yield return new WaitForSeconds(0.2f);
        Camera_Position_Tween.ResetToBeginning(); Camera_Position_Tween.enabled = false;
        yield return new WaitForSeconds(0.1f);
        Trail_Object.SetActive(false);
        Ball_Transform.localPosition = Vector3.up * 2.15f;
        yield return new WaitForSeconds(0.3f);
        Ball_Object.SetActive(true);
        Direction_Rotation_Tween.enabled = true;
        // Each cleared wave adds 1 to Target_Boss_HP. When it reaches 4, a single boss spawns and
        // the counter becomes its 3 remaining hits.
        if (Target_List.Count == 0) //모든 타겟 맞췄을 경우
        {
            Target_Boss_HP++;
            if (Target_Boss_HP >= 4) { Target_Number = Random.Range(0, Boss_Sprite.Length); Target_Boss = true; Target_Boss_HP = 3; Target_New_Number = 1; }
            else
            {
                Target_Number = Random.Range(0, Monster_Sprite.Length);
                // Random.Range with ints excludes the upper bound, so monster type 0 gets 2 to 4
                // targets and other types get 1 to 4.
                if (Target_Number == 0) { Target_New_Number = Random.Range(2, 5); }
                else { Target_New_Number = Random.Range(1, 5); }
            }
            Target_Layer_Number = 1;
            for (int i = 0; i < Target_New_Number; i++) { Target_List.Add(pool.NewItem()); }
            // Picks one random color and copies it down the chain, so every system except the last
            // shares it; the last one is the system that Over plays.
            particle_System[0].startColor = Particle_Color[Random.Range(0, Particle_Color.Length)];
            for (int i = 1; i < particle_System.Length - 1; i++) { particle_System[i].startColor = particle_System[i - 1].startColor; }
        }
    }
    /// <summary>
    /// Counts the label up by 0.15 × points every 0.05 s, so any hit takes about seven steps. For
    /// example, 5 points go 0.75, 1.5 … 5.25, and 1 point needs 1.05. Score itself only changes at
    /// the end.
    /// </summary>
    private System.Collections.IEnumerator Score_Up()
    {
        float Score_Float = 0; //소수 처리
        while (true)
        {
            Score_Float += Perferct_Number * 0.15f; Score_Text.text = ((int)Score_Float + Score).ToString();
            yield return new WaitForSeconds(0.05f);
            if ((int)Score_Float >= Perferct_Number)
            {
                Score += Perferct_Number; Score_Text.text = Score.ToString();
                // The first time in a run that the score passes Best, the alert flashes and the
                // in-game best label is blanked.
                if (Alert[0] == false && Score > Best) { Alert[0] = true; Alert_Alpha_Tween.ResetToBeginning(); Alert_Alpha_Tween.Play(); Best_Text[1].text = string.Empty; }
                break;
            }
        }
    }
    /// <summary>
    /// Uses the same stepping as Score_Up for the game-over label; a Last_Score of 0 ends after one
    /// step showing 0.
    /// </summary>
    private System.Collections.IEnumerator Last_Score_Up()
    {
        float Last_Score_Float = 0; //소수 처리
        while (true)
        {
            Last_Score_Float += Last_Score * 0.15f; Last_Score_Text.text = ((int)Last_Score_Float).ToString();
            yield return new WaitForSeconds(0.05f);
            if ((int)Last_Score_Float >= Last_Score) { Last_Score_Text.text = Last_Score.ToString(); break; }
        }
    }
    private void Update()
    {
        // Input is ignored until ADS_Ready is set and while the start-burst scale tween is
        // enabled, which keeps taps out during the opening effect of Game_Play.
        if (ADS_Ready && Effect_Start_Scale_Tween.enabled == false)
        {
            if (Input.GetMouseButtonDown(0)) { ClickPosProc(Input.mousePosition); }
            else if (Input.GetMouseButtonUp(0)) { ClickPosProcUp(Input.mousePosition); }
            //기기의 Back키
            if (Application.platform == RuntimePlatform.Android && Evaluation_Object.activeSelf == false) //평가창 비활성화 일때
            {
                // GetKey stays true every frame the key is held, so Back_Bt_Down latches the press
                // and runs one action per press; the latch clears on the first frame the key is
                // up.
                if (Input.GetKey(KeyCode.Escape)) //최초 입력시 한 번만 들어옴 
                {
                    if (Back_Bt_Down == false)
                    {
                        Back_Bt_Down = true;
                        // The topmost overlay closes first, and only then does the state decide.
                        // Start toggles the quit dialog, Aid returns to Start, and Main pauses
                        // only while aiming. Stop resumes, and Over with the dialog open saves the
                        // score.
                        if (Network_Object.activeSelf) { Black_Object.SetActive(false); Network_Object.SetActive(false); Network_UI.spriteName = "Error"; }
                        else if (My_ADS_Object.activeSelf) { Black_Object.SetActive(false); My_ADS_Object.SetActive(false); }
                        else if (Evaluation_Thanks_Object.activeSelf) { Black_Object.SetActive(false); Evaluation_Thanks_Object.SetActive(false); if (GS != GameState.Start) { State_Start(); } }
                        else if (GS == GameState.Start)
                        {
                            //Start 모드 일때 뒤로가기
                            if (Exit_Object.activeSelf) { Black_Object.SetActive(false); Exit_Object.SetActive(false); } //Yes, No 일때 Y의 역할 Y
                            else { Black_Object.SetActive(true); Exit_Object.SetActive(true); Exit_UI.spriteName = "quit"; } //종료창 띄우기
                        }
                        else if (GS == GameState.Aid) { State_Start(); } //Aid 모드 일때 뒤로가기
                        else if (GS == GameState.Main && Direction_Rotation_Tween.enabled) { State_Stop(); } //Main 모드 일때 뒤로가기
                        else if (GS == GameState.Stop) { State_Main(); }
                        else if (GS == GameState.Over && Exit_Object.activeSelf) { Score_Save(); }
                    }
                }
                else if (Back_Bt_Down) { Back_Bt_Down = false; } //입력 종료시 한 번만 들어옴 //return key up
            }
        }
    }
    /// <summary>
    /// Handles the press by casting a zero-length ray at the touch point and storing the collider
    /// under it in hit[0]. While a modal is open, only that modal's buttons get press feedback. In
    /// Main, a tap anywhere except Stop fires the ball if aiming is on.
    /// </summary>
    private void ClickPosProc(Vector3 tPos) //최초 입력시 한 번만 들어옴
    {
        Vector3 worldPos = SubCamera.ScreenToWorldPoint(tPos);
        hit[0] = Physics2D.Raycast(worldPos, Vector2.zero);
        bool Button_Effect = true;
        if (Network_Object.activeSelf) { Button_Effect = false; Black_Object.SetActive(false); Network_Object.SetActive(false); Network_UI.spriteName = "Error"; } //네트워크 불안정 창 활성
        else if (Evaluation_Object.activeSelf)
        {
            // The rating panel accepts the star buttons and the submit button, whose names begin
            // with Rate, plus Close.
            if (hit[0].collider.name.Substring(0, 4) != "Rate" && hit[0].collider.name != "Close") { Button_Effect = false; } //평가 창 활성
        }
        else if (Evaluation_Thanks_Object.activeSelf) { if (hit[0].collider.name != "Close") { Button_Effect = false; } }
        else if (My_ADS_Object.activeSelf) { if (hit[0].collider.name != "My_ADS" && hit[0].collider.name != "Close") { Button_Effect = false; } } //내 광고 창 활성
        else if (Exit_Object.activeSelf) { if (hit[0].collider.name != "Yes" && hit[0].collider.name != "No") { Button_Effect = false; } } //종료 창 활성
        else if (GS == GameState.Main && hit[0].collider.name != "Stop")
        {
            Button_Effect = false;
            // A shot fires only while the aim arrow rotates, so taps during flight or respawn do
            // nothing.
            if (Direction_Rotation_Tween.enabled) { Ball_Move(); }
        }
        if (Button_Effect)
        {
            // The scale tween may sit on the hit object or on its parent. Without one, the press
            // gives no feedback and the release handler ignores the click.
            Button_Scale_Tween = hit[0].transform.GetComponent<TweenScale>();
            if (Button_Scale_Tween == null) { Button_Scale_Tween = hit[0].transform.parent.GetComponent<TweenScale>(); }
        }
        if (Button_Scale_Tween != null)
        {
            if (Audio_On) { Audio_Play[0].Play(); }
            // The house-ad image plays the click sound but is not shrunk; other buttons scale to
            // 0.9 over 0.05 s with Game_Curve.
            if (hit[0].collider.name != "My_ADS")
            {
                Button_Scale_Tween.style = UITweener.Style.Once; Button_Scale_Tween.from = Vector3.one * 1.0f; Button_Scale_Tween.to = Vector3.one * 0.9f;
                Button_Scale_Tween.duration = 0.05f; Button_Scale_Tween.delay = 0.0f; Button_Scale_Tween.animationCurve = Game_Curve; Button_Scale_Tween.Play();
            }
        }
    }
    /// <summary>
    /// Handles the release: only a press that found a button tween gets past the check below, and
    /// the button snaps back to full size before dispatch on the released collider's name.
    /// </summary>
    private void ClickPosProcUp(Vector3 tPos) //입력 종료시 한 번만 들어옴
    {
        Vector3 worldPos = SubCamera.ScreenToWorldPoint(tPos);
        hit[1] = Physics2D.Raycast(worldPos, Vector2.zero);
        if (Button_Scale_Tween != null)
        {
            Button_Scale_Tween.ResetToBeginning(); Button_Scale_Tween.enabled = false; Button_Scale_Tween = null;
            // This counts as a click only if the release lands within 0.2 world units of the press
            // and on the same transform; anything else is treated as a drag and dropped.
            if (Vector3.Distance(hit[0].point, hit[1].point) < 0.2f && hit[0].transform == hit[1].transform) //드래그 확인 
            {
                if (hit[1].collider.name == "Evaluation")
                {
                    // Opens the rating panel with no stars selected; the last Evaluation_UI entry
                    // is the submit button, and the rest are stars.
                    Evaluation_Score_Number = 0;
                    Black_Object.SetActive(true); Evaluation_Object.SetActive(true); Evaluation_UI[Evaluation_UI.Length - 1].spriteName = "Rate_None";
                    for (int i = 0; i < Evaluation_UI.Length - 1; i++) { Evaluation_UI[i].spriteName = "Star_None"; }
                    Evaluation_Position_Tween.ResetToBeginning(); Evaluation_Position_Tween.Play();
                    Evaluation_Alpha_Tween.ResetToBeginning(); Evaluation_Alpha_Tween.Play();
                }
                else if (hit[1].collider.name == "Facebook") { PlayerPrefs.SetInt("Facebook", 1); Application.OpenURL("https://social.example/laserball-page"); } //페이스 북
                else if (hit[1].collider.name == "My_ADS") { Application.OpenURL(Url_Link); Black_Object.SetActive(false); My_ADS_Object.SetActive(false); } //내 광고
                else if (hit[1].collider.name == "Close") //닫기 버튼
                {
                    // Closes whichever panel is open; a rating or thanks panel opened outside the
                    // title screen also returns to the title.
                    Black_Object.SetActive(false);
                    if (My_ADS_Object.activeSelf) { My_ADS_Object.SetActive(false); } //내 광고 종료
                    else if (Evaluation_Object.activeSelf) { Evaluation_Object.SetActive(false); if (GS != GameState.Start) { State_Start(); } } //평가 창 종료
                    else if (Evaluation_Thanks_Object.activeSelf) { Evaluation_Thanks_Object.SetActive(false); if (GS != GameState.Start) { State_Start(); } } //평가 감사 창 종료
                }
                else if (hit[1].collider.name == "NoADS") //광고제거
                {
                    // A purchase is tried only when online and while the NoADS pref is 0. If the
                    // upgrade is already owned, the network panel is reused with the overlap
                    // sprite, which Close or Back resets to Error.
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        if (PlayerPrefs.GetInt("NoADS") == 0) { InApp.BuyNonConsumable(); } //결제 시스템
                        else { Black_Object.SetActive(true); Network_Object.SetActive(true); Network_UI.spriteName = "overlap"; }
                    }
                    else { Black_Object.SetActive(true); Network_Object.SetActive(true); }
                }
                else if (hit[1].collider.name == "Rank") //랭킹
                {
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        // The board opens right away when signed in. Otherwise the code signs in
                        // first and opens the board only on success, after GameService resyncs.
                        if(Social.localUser.authenticated == true) ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI();
                        else 
                        Social.localUser.Authenticate ((bool success) => { if(success) { GameService(); ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(); } });
                    }
                    else { Black_Object.SetActive(true); Network_Object.SetActive(true); }
                }
                else if (hit[1].collider.name == "Achievement") //업적
                {
                    if (Application.internetReachability != NetworkReachability.NotReachable) 
                    {
                        if(Social.localUser.authenticated == true) ((PlayGamesPlatform)Social.Active).ShowAchievementsUI();
                        else 
                        Social.localUser.Authenticate ((bool success) => { if(success) { GameService(); ((PlayGamesPlatform)Social.Active).ShowAchievementsUI(); } });
                    }
                    else { Black_Object.SetActive(true); Network_Object.SetActive(true); }
                }
                else if (hit[1].collider.name == "Aid") //조작법
                {
                    // The help screen is entered directly rather than through a State_ method, so
                    // the planet is hidden here and State_Start brings it back.
                    GS = GameState.Aid; Start_Object.SetActive(false); Aid_Object.SetActive(true); Planet_Object.SetActive(false);
                }
                else if (hit[1].collider.name == "Sound") //사운드
                {
                    // A pref of 1 means muted, which matches how Start reads it.
                    if (Audio_On) { Audio_On = false; AudioListener.volume = 0; Sound_UI.spriteName = "Mute"; PlayerPrefs.SetInt("Audio", 1); }
                    else { Audio_On = true; AudioListener.volume = 2f; Sound_UI.spriteName = "Sound-on"; PlayerPrefs.SetInt("Audio", 0); }
                }
                else if (hit[1].collider.name == "Restore") //구입항목 복원
                {
                    if (Application.internetReachability != NetworkReachability.NotReachable) { InApp.RestorePurchases(); }
                    else { Black_Object.SetActive(true); Network_Object.SetActive(true); }
                }
                else if (hit[1].collider.name == "Start") { StartCoroutine("Game_Play"); }
                else if (hit[1].collider.name == "Stop" && GS == GameState.Main && Direction_Rotation_Tween.enabled) { State_Stop(); }
                else if (hit[1].collider.name == "Resume") { State_Main(); }
                else if (hit[1].collider.name == "Back") { State_Start(); Stop = false; Time.timeScale = 1.0f; } //게임 종료
                else if (hit[1].collider.name == "Yes") //Exit_Object
                {
                    // In the exit dialog, Yes quits from the title screen, but after a game over
                    // it accepts the revive video through Show_ADS; No in that case saves the
                    // score instead.
                    if (Start_Object.activeSelf) { StartCoroutine("Quit"); } //Start 모드에서 종료창
                    else { StartCoroutine("Show_ADS"); } //광고 관련 처리 //Over 모드에서 종료창
                }
                else if (hit[1].collider.name == "No") { Black_Object.SetActive(false); Exit_Object.SetActive(false); if (Start_Object.activeSelf == false) { Score_Save(); } } //Over 모드 종료창
                else if (hit[1].collider.name == "Rate") //평가
                {
                    // This exact-name check must stay ahead of the prefix check below, which would
                    // otherwise catch the submit button. Submitting needs at least one star: five
                    // stars opens the store page, and fewer shows the thanks panel.
                    if (Evaluation_Score_Number > 0)
                    {
                        if(Evaluation_Score_Number == 5) { Application.OpenURL("market://details?id=com.bradenia.laserball_andriod"); Black_Object.SetActive(false); if (GS != GameState.Start) { State_Start(); } }
                        else { Evaluation_Thanks_Object.SetActive(true); }
                        // Setting the count and its pref to 2 stops the prompt in Score_Save, which
                        // asks only while the count is below 2.
                        Evaluation_Object.SetActive(false); Evaluation_Number = 2; PlayerPrefs.SetInt("Evaluation_Number", 2);
                    }
                }
                else if (hit[1].collider.name.Substring(0, 4) == "Rate") //평가 버튼
                {
                    // Star buttons carry their count as the fifth character, so a collider named
                    // Rate3 gives 3 and lights the first three stars.
                    Evaluation_Score_Number = int.Parse(hit[1].collider.name.Substring(4, 1));
                    Evaluation_UI[Evaluation_UI.Length - 1].spriteName = "Rate";
                    for (int i = 0; i < Evaluation_UI.Length - 1; i++)
                    {
                        if (i < Evaluation_Score_Number) { Evaluation_UI[i].spriteName = "Star"; }
                        else { Evaluation_UI[i].spriteName = "Star_None"; }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Revives after a lost life or a revive video. It resets Combo and spins the ball in from 270°
    /// over 0.6 s at its rest spot, then plays the ball effect and resumes aiming in Main.
    /// </summary>
    private System.Collections.IEnumerator Ball_Reset()
    {
        Combo = 0;
        Ball_Rotation_Tween.duration = 0.6f; Ball_Rotation_Tween.from.z = 270; Ball_Rotation_Tween.style = UITweener.Style.Once;
        Ball_Rotation_Tween.ResetToBeginning(); Ball_Rotation_Tween.Play();
        Ball_Transform.localPosition = Vector3.up * 2.15f;
        Ball_Object.SetActive(true);
        yield return new WaitForSeconds(0.6f);
        Effect_Ball_Scale_Tween.ResetToBeginning(); Effect_Ball_Scale_Tween.Play();
        Effect_Ball_Alpha_Tween.ResetToBeginning(); Effect_Ball_Alpha_Tween.Play();
        Direction_Rotation_Tween.enabled = true; GS = GameState.Main;
    }
    /// <summary>
    /// Clears the ADS_On pref, asks ADS to show a video and hides the dialog, then polls the pref
    /// once a frame. A value of 1 revives through Ball_Reset, and 2 reopens the exit dialog. This
    /// class only ever writes 0, so the loop waits until something else sets one of those values.
    /// </summary>
    private System.Collections.IEnumerator Show_ADS() //광고 관련 처리
    {
        PlayerPrefs.SetInt("ADS_On", 0);
        ADS.ADS_Show();
        Black_Object.SetActive(false); Exit_Object.SetActive(false);
        while (true)
        {
            yield return null;
            if(PlayerPrefs.GetInt("ADS_On") == 1) { StartCoroutine("Ball_Reset"); break; }
            if(PlayerPrefs.GetInt("ADS_On") == 2) { Black_Object.SetActive(true); Exit_Object.SetActive(true); break; }
        }
    }
    /// <summary>
    /// Fires the ball: aiming stops, the trail shows, and the body turns non-kinematic with a speed
    /// of 25 units per second along the arrow's up direction.
    /// </summary>
    private void Ball_Move()
    {
        if (Audio_On) { Audio_Play[2].Play(); } //Ball Move Sound
        Direction_Rotation_Tween.enabled = false;
        Trail_Object.SetActive(true);
        Ball_Rigidbody.isKinematic = false;
        Ball_Rigidbody.velocity = Direction_Transform.TransformDirection(Vector3.up * 25.0f);
        Trigger_Number = 1;
    }
    /// <summary>
    /// Starts a run. After a 0.8 s start effect it resets every per-run value and tween and builds
    /// the first wave. After 1.1 s more it shows the board and starts aiming, so aiming begins 1.9
    /// s after the Start tap.
    /// </summary>
    private System.Collections.IEnumerator Game_Play()
    {
        Effect_Start_Alpha_Tween.ResetToBeginning(); Effect_Start_Alpha_Tween.Play(); //Game Play Effect
        Effect_Start_Scale_Tween.ResetToBeginning(); Effect_Start_Scale_Tween.Play();
        if (Audio_On) { Audio_Play[3].Play(); } //Game Play Sound
        yield return new WaitForSeconds(0.8f);
        GS = GameState.Main;
        // Clears the list and returns all pooled targets, so no object from the previous run
        // remains.
        Target_List.Clear(); pool.ClearItem();
        Score_Alpha_Tween.ResetToBeginning(); Score_Alpha_Tween.enabled = false;
        Alert_Alpha_Tween.ResetToBeginning(); Alert_Alpha_Tween.enabled = false;
        Planet_Position_Tween.ResetToBeginning(); Planet_Position_Tween.Play();
        Planet_Scale_Tween.ResetToBeginning(); Planet_Scale_Tween.Play();
        Ball_Rotation_Tween.duration = 1; Ball_Rotation_Tween.from.z = 180; Ball_Rotation_Tween.style = UITweener.Style.Once;
        Ball_Rotation_Tween.ResetToBeginning(); Ball_Rotation_Tween.Play();
        for (int i = 0; i < Perferct_Alpha_Tween.Length; i++) { Perferct_Alpha_Tween[i].ResetToBeginning(); Perferct_Alpha_Tween[i].enabled = false; }
        Score = 0; Combo = 0; Target_Level = 1; Life = 1;
        Score_Text.text = Score.ToString();
        String_Sum.Remove(0, String_Sum.Length); String_Sum.Append("B "); String_Sum.Append(Best); Best_Text[1].text = String_Sum.ToString();
        Perferct = false; ADS_Event = false;
        for (int i = 0; i < Alert.Length; i++) { Alert[i] = false; }
        // While fewer than two games have been counted, the first wave is a boss with 3 hits.
        // Play_Number is checked before it is incremented, so this covers the first two runs.
        if(Play_Number < 2) { Target_Number = Random.Range(0, Boss_Sprite.Length); Target_Boss = true; Target_Boss_HP = 3; Target_New_Number = 1; } //최초 1회 보스 강제 출력
        else
        {
            Target_Number = Random.Range(0, Monster_Sprite.Length);
            if (Target_Number == 0) { Target_New_Number = Random.Range(2, 5); }
            else { Target_New_Number = Random.Range(1, 5); }
            // Target_Boss_HP starts at 1 as the wave counter that Hit_Effect raises toward the
            // boss at 4.
            Target_Boss = false; Target_Boss_HP = 1;
        }
        Play_Number++; PlayerPrefs.SetInt("Play_Number", Play_Number);
        Target_Layer_Number = 1;
        for (int i = 0; i < Target_New_Number; i++) { Target_List.Add(pool.NewItem()); }
        particle_System[0].startColor = Particle_Color[Random.Range(0, Particle_Color.Length)];
        for (int i = 1; i < particle_System.Length - 1; i++) { particle_System[i].startColor = particle_System[i - 1].startColor; }
        for (int i = 0; i < Life_UI.Length; i++) { Life_UI[i].spriteName = "Life"; }
        Start_Object.SetActive(false);
        yield return new WaitForSeconds(1.1f);

        Game_Object.SetActive(true); Main_Object.SetActive(true);
        Effect_Ball_Scale_Tween.ResetToBeginning(); Effect_Ball_Scale_Tween.Play();
        Effect_Ball_Alpha_Tween.ResetToBeginning(); Effect_Ball_Alpha_Tween.Play();
        Direction_Rotation_Tween.enabled = true;
    }
    /// <summary>
    /// Handles a lost ball: it bursts the last particle system and, after 0.3 s, spends a spare
    /// life and revives through Ball_Reset. With no lives left it waits 0.5 s more and may offer a
    /// revive video before saving.
    /// </summary>
    private System.Collections.IEnumerator Over()
    {
        GS = GameState.Over;
        Ball_Object.SetActive(false);
        particle_System[particle_System.Length - 1].Play();
        yield return new WaitForSeconds(0.3f);
        Trail_Object.SetActive(false);
        if (Life != 0) { Life--; Life_UI[Life].spriteName = "Remaining_Life"; StartCoroutine("Ball_Reset"); }
        else
        {
            yield return new WaitForSeconds(0.5f);
            if (Application.internetReachability != NetworkReachability.NotReachable) //네트워크 사용 가능 상태 일 시
            {
                if (Advertisement.isReady("rewardedVideoZone") == true || AdColony.IsVideoAvailable(ADS.ADSMgr.zoneString_Android))
                {
                    if (ADS_Event == false)
                    {
                        // The offer is made once per run, and only when online with a video ready.
                        // It is skipped exactly when Score_Save would show the rating prompt:
                        // Evaluation_Number below 2, a new best, and at least five games. yield
                        // break leaves the save to the dialog's No button or to Back.
                        if (Evaluation_Number >= 2 || Score <= Best || Play_Number < 5) //평가 후, 신기록 달성 및 5회 이상 플레이 하지 않았을 때 ADS 띄우지 않음
                        {
                            Black_Object.SetActive(true); Exit_Object.SetActive(true); Exit_UI.spriteName = "ads"; ADS_Event = true; yield break;
                        }
                    }
                }
            }
            Score_Save();
        }
    }
    /// <summary>
    /// Waits for the file read; on an error, input opens without the popup.
    /// </summary>
    private System.Collections.IEnumerator Image_Load(WWW www_Image)
    {
        yield return www_Image;
        if (www_Image.error == null) { StartCoroutine(Image_Show(www_Image.texture)); }
        else { ADS_Ready = true; }
    }
    /// <summary>
    /// Shows the house-ad popup at native size, scales it to 1100 wide while keeping its aspect
    /// (e.g. 550×300 becomes 1100×600), and sizes the tap collider to match.
    /// </summary>
    private System.Collections.IEnumerator Image_Show(Texture texture)
    {
        Black_Object.SetActive(true); My_ADS_Object.SetActive(true); My_ADS_UI.mainTexture = texture; My_ADS_UI.MakePixelPerfect();
        float Percent = 1100f / My_ADS_UI.width;
        My_ADS_UI.width = (int)(Percent * My_ADS_UI.width); My_ADS_UI.height = (int)(Percent * My_ADS_UI.height);
        My_ADS_Collider.size = My_ADS_UI.localSize;
        yield return null;
        // Places the close button at minus half the image size, scaled by the parent's x scale
        // over a fixed constant, then moves it 80 units on x and y and 2 units along -z.
        My_ADS_Close_Transform.localPosition = (Vector3)My_ADS_UI.localSize * -0.5f * (My_ADS_Scale_Transform.localScale.x / 0.001199041f) +
            (Vector3)Vector2.one * 80 + Vector3.back * 2;
        // Input opens only after the popup has been laid out.
        ADS_Ready = true;
    }
    /// <summary>
    /// Saves the finished run. Last_Score animates, and a new best is stored and reported with only
    /// its highest tier. Then either the rating prompt or the title screen follows. Evaluation_On
    /// carries the new-best result to the prompt check and is cleared at the end.
    /// </summary>
    private void Score_Save()
    {
        Last_Score = Score;
        StartCoroutine("Last_Score_Up"); PlayerPrefs.SetInt("Last_Score", Last_Score);
        if (Score > Best) //최고점 전광판 갱신
        {
            Evaluation_On = true;
            Best = Score; PlayerPrefs.SetInt("Best", Best);
            String_Sum.Remove(0, String_Sum.Length); String_Sum.Append("B "); String_Sum.Append(Best);
            Best_Text[0].text = String_Sum.ToString(); Best_Text[1].text = String_Sum.ToString();
            Social.ReportScore(Best, "LEADERBOARD_BEST", (bool succes) => { });
            if (Best >= 50) { Social.ReportProgress("ACHIEVEMENT_BEST_50", 100.0, (bool succes) => { }); }
            else if (Best >= 40) { Social.ReportProgress("ACHIEVEMENT_BEST_40", 100.0, (bool succes) => { }); }
            else if (Best >= 30) { Social.ReportProgress("ACHIEVEMENT_BEST_30", 100.0, (bool succes) => { }); }
            else if (Best >= 20) { Social.ReportProgress("ACHIEVEMENT_BEST_20", 100.0, (bool succes) => { }); }
            else if (Best >= 10) { Social.ReportProgress("ACHIEVEMENT_BEST_10", 100.0, (bool succes) => { }); }
        }
        // The prompt appears at most twice in all, since each showing raises Evaluation_Number and
        // rating sets it to 2. Its Close or Rate button returns to the title instead of this
        // method.
        if (Evaluation_Number < 2 && Evaluation_On && Play_Number >= 5) //APP 평가 창
        {
            Evaluation_Number++; PlayerPrefs.SetInt("Evaluation_Number", Evaluation_Number);
            Evaluation_Score_Number = 0;
            Black_Object.SetActive(true); Evaluation_Object.SetActive(true); Evaluation_UI[Evaluation_UI.Length - 1].spriteName = "Rate_None";
            for (int i = 0; i < Evaluation_UI.Length - 1; i++) { Evaluation_UI[i].spriteName = "Star_None"; }
            Evaluation_Position_Tween.ResetToBeginning(); Evaluation_Position_Tween.Play();
            Evaluation_Alpha_Tween.ResetToBeginning(); Evaluation_Alpha_Tween.Play();
        }
        else
        {
            if (PlayerPrefs.GetInt("NoADS") == 0) //광고 제거를 않았을 때 출력
            {
                // The counter is persisted. Starting from 0, the first save makes it 1 and
                // destroys any loaded ad, the second makes it 2 and requests one if none exists,
                // and the third shows it if loaded and resets the counter to 0. None of this runs
                // once NoADS is set.
                Over_Number++;
                if (Over_Number >= 3) { Over_Number = 0; if (interstitial != null && interstitial.IsLoaded()) { interstitial.Show(); } }
                else if(Over_Number == 2 && interstitial == null) { RequestInterstitial(); }
                else if(Over_Number == 1 && interstitial != null) { interstitial.Destroy(); interstitial = null; }
                PlayerPrefs.SetInt("Over_Number", Over_Number); //Instelstitial Over Number
            }
            State_Start();
        }
        Evaluation_On = false;
    }
    /// <summary>
    /// Runs after sign-in: it marks the Social pref and reports the best score plus every tier
    /// already reached, not only the highest, so tiers skipped by the highest-only chains elsewhere
    /// are filled in.
    /// </summary>
    private void GameService()
    {
        PlayerPrefs.SetInt("Social", 1);
        Social.ReportScore(Best, "LEADERBOARD_BEST", (bool succes) => { });
        if (Best >= 10) { Social.ReportProgress("ACHIEVEMENT_BEST_10", 100.0, (bool succes) => { }); }
        if (Best >= 20) { Social.ReportProgress("ACHIEVEMENT_BEST_20", 100.0, (bool succes) => { }); }
        if (Best >= 30) { Social.ReportProgress("ACHIEVEMENT_BEST_30", 100.0, (bool succes) => { }); }
        if (Best >= 40) { Social.ReportProgress("ACHIEVEMENT_BEST_40", 100.0, (bool succes) => { }); }
        if (Best >= 50) { Social.ReportProgress("ACHIEVEMENT_BEST_50", 100.0, (bool succes) => { }); }
        if (Combo_Total >= 10) { Social.ReportProgress("ACHIEVEMENT_COMBO_TOTAL_10", 100.0, (bool succes) => { }); }
        if (Combo_Total >= 20) { Social.ReportProgress("ACHIEVEMENT_COMBO_TOTAL_20", 100.0, (bool succes) => { }); }
        if (Combo_Total >= 30) { Social.ReportProgress("ACHIEVEMENT_COMBO_TOTAL_30", 100.0, (bool succes) => { }); }
        if (Combo_Total >= 40) { Social.ReportProgress("ACHIEVEMENT_COMBO_TOTAL_40", 100.0, (bool succes) => { }); }
        if (Combo_Total >= 50) { Social.ReportProgress("ACHIEVEMENT_COMBO_TOTAL_50", 100.0, (bool succes) => { }); }
        if (Combo_Continue >= 3) { Social.ReportProgress("ACHIEVEMENT_COMBO_STREAK_3", 100.0, (bool succes) => { }); }
        if (Combo_Continue >= 5) { Social.ReportProgress("ACHIEVEMENT_COMBO_STREAK_5", 100.0, (bool succes) => { }); }
        if (Combo_Continue >= 10) { Social.ReportProgress("ACHIEVEMENT_COMBO_STREAK_10", 100.0, (bool succes) => { }); }
        if (Combo_Continue >= 20) { Social.ReportProgress("ACHIEVEMENT_COMBO_STREAK_20", 100.0, (bool succes) => { }); }
        if (Combo_Continue >= 25) { Social.ReportProgress("ACHIEVEMENT_COMBO_STREAK_25", 100.0, (bool succes) => { }); }
    }
    // Instelstitial Ad
    private void RequestInterstitial()
    {
        // The interstitial ad unit.
        string interstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        // Create an interstitial.
        interstitial = new InterstitialAd(interstitialAdUnitId);

        // Load an interstitial ad.
        interstitial.LoadAd(createAdRequest());
    }
    /// <summary>
    /// Returns the bearing in degrees from point 1 to point 2, measured from +y because Atan2
    /// receives the x difference first. Straight up gives 0, right gives 90, left gives -90 and
    /// down gives 180.
    /// </summary>
    private float getAngle(float x1, float y1, float x2, float y2)
    {
        float x = x2 - x1;
        float y = y2 - y1;
        return Mathf.Atan2(x, y) * Mathf.Rad2Deg;
    }
    private AdRequest createAdRequest() { return new AdRequest.Builder().Build(); }
    /// <summary>
    /// Releases the pooled objects when the manager is destroyed.
    /// </summary>
    private void OnDestroy() { pool.Dispose(); } //퍼포먼스 최적화
    /// <summary>
    /// Schedules the return reminder, waits one frame, then quits.
    /// </summary>
    private System.Collections.IEnumerator Quit() { LocalNotification_Push(); yield return null; Application.Quit(); }
    /// <summary>
    /// Runs on both focus gain and focus loss and schedules the reminder each time; regaining focus
    /// while aiming also pauses the game.
    /// </summary>
    private void OnApplicationFocus(bool Focus)
    {
        LocalNotification_Push();
        if (Focus && GS == GameState.Main && Direction_Rotation_Tween.enabled) { State_Stop(); }
    }
    private void LocalNotification_Push()
    {
        LocalNotification.SendNotification(1, 28800, "Laserball", "Go! Go!", new Color32(255, 68, 68, 255), true, true, true, string.Empty, LocalNotification.NotificationExecuteMode.Inexact);
    }
}
