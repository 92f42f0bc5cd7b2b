// The host: does Unity's part for the game and no more. Load builds the scene that GameManger's fields name (no scene
// file; the art is blank, sprites with names), then the frames run at 60 a second of game time while commands typed
// on standard input play: tap NAME, wait SECONDS, back, focus true|false, network on|off, quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using CompleteProject;
using Object = UnityEngine.Object;
public static class Player
{
    public static GameManger GM;
    private static GameObject Make(string name, GameObject parent, float x, float y, float z = 0, bool active = true)
    {
        GameObject o = new GameObject(name, parent == null ? null : parent.transform);
        o.transform.localPosition = new Vector3(x, y, z); o.SetActive(active);
        return o;
    }
    private static BoxCollider2D Collider(GameObject o, float width, float height) { BoxCollider2D c = o.AddComponent<BoxCollider2D>(); c.size = new Vector2(width, height); return c; }
    private static T Tween<T>(GameObject o, float duration, UITweener.Style style = UITweener.Style.Once) where T : UITweener, new()
    {
        T t = o.AddComponent<T>(); t.duration = duration; t.style = style; t.enabled = false;
        return t;
    }
    private static TweenPosition Slide(GameObject o, Vector3 from, float duration) { TweenPosition t = Tween<TweenPosition>(o, duration); t.from = from; t.to = o.transform.localPosition; return t; }
    private static TweenScale Grow(GameObject o, float duration) { TweenScale t = Tween<TweenScale>(o, duration); t.from = Vector3.one * 0.5f; return t; }
    private static TweenAlpha Fade(GameObject o, float duration) { o.AddComponent<UIWidget>(); TweenAlpha t = Tween<TweenAlpha>(o, duration); t.from = 0; return t; }
    private static T Widget<T>(string name, GameObject parent, float x, float y) where T : UIWidget, new() { return Make(name, parent, x, y).AddComponent<T>(); }
    private static GameObject Button(string name, GameObject parent, float x, float y)
    {
        GameObject o = Make(name, parent, x, y); Collider(o, 120, 120); Tween<TweenScale>(o, 0.05f);
        return o;
    }
    private static UISprite Sprite_Button(string name, GameObject parent, float x, float y, string sprite)
    {
        UISprite s = Button(name, parent, x, y).AddComponent<UISprite>(); s.spriteName = sprite;
        return s;
    }
    public static GameManger Load()
    {
        GameObject Manager = Make("GameManger", null, 0, 0);
        GM = Manager.AddComponent<GameManger>(); GM.googleAnalytics = Manager.AddComponent<GoogleAnalyticsV4>(); GM.InApp = Manager.AddComponent<Purchaser>();
        GM.ADS = Manager.AddComponent<UnityAdsDemoRobust>(); GM.ADS.ADSMgr = Manager.AddComponent<ADS_Manager>(); GM.ADS.ADSMgr.zoneString_Android = "rewarded";
        GM.Game_Curve = new AnimationCurve();
        // The game world, seen by a camera of orthographic size 5.
        GM.Camera_Position_Tween = Slide(Make("Main Camera", null, 0, 0, -10), new Vector3(0.1f, 0.1f, -10), 0.2f);
        GM.Camera_Position_Tween.gameObject.AddComponent<Camera>();
        GM.Planet_Object = Make("Planet", null, 0, -3.5f);
        GM.Planet_Position_Tween = Slide(GM.Planet_Object, new Vector3(0, -8), 1); GM.Planet_Scale_Tween = Grow(GM.Planet_Object, 1);
        GM.Planet_Position_Tween.ResetToBeginning(); GM.Planet_Scale_Tween.ResetToBeginning();
        GameObject Direction = Make("Direction", null, 0, -3.5f); GM.Direction_Transform = Direction.transform;
        GM.Direction_Rotation_Tween = Tween<TweenRotation>(Direction, 1.5f, UITweener.Style.PingPong);
        GM.Direction_Rotation_Tween.from = new Vector3(0, 0, -70); GM.Direction_Rotation_Tween.to = new Vector3(0, 0, 70);
        GM.Ball_Object = Make("Ball", Direction, 0, 2.15f); GM.Ball_Transform = GM.Ball_Object.transform;
        GM.Ball_Rigidbody = GM.Ball_Object.AddComponent<Rigidbody2D>(); GM.Ball_Rigidbody.isKinematic = true;
        Collider(GM.Ball_Object, 0.4f, 0.4f); GM.Ball_Object.AddComponent<Ball_Trigger>().GM = GM;
        GM.Ball_Rotation_Tween = Tween<TweenRotation>(GM.Ball_Object, 10, UITweener.Style.Loop); GM.Ball_Rotation_Tween.to = new Vector3(0, 0, 360); GM.Ball_Rotation_Tween.enabled = true;
        GM.Trail_Object = Make("Trail", GM.Ball_Object, 0, 0, 0, false);
        GM.Wall_Transform = new[] { Make("Wall", null, 0, 0), Make("Wall", null, 0, 0) }.Select(w => { Collider(w, 1, 20); return w.transform; }).ToArray();
        Collider(Make("Wall", null, 0, 5.5f), 20, 1);
        GM.Game_Object = Make("Game", null, 0, 0, 0, false);
        GM.Target_Object = Make("Target_Object", GM.Game_Object, 0, 0, 0, false); GM.Target_Object.AddComponent<Target_Move>().GM = GM;
        GameObject Target = Make("Target", GM.Target_Object, 0, 0); Collider(Target, 0.8f, 0.8f); Target.AddComponent<SpriteRenderer>();
        GM.Boss_Sprite = new[] { new Sprite { name = "Boss1" }, new Sprite { name = "Boss2" } };
        GM.Monster_Sprite = new[] { new Sprite { name = "Monster1" }, new Sprite { name = "Monster2" }, new Sprite { name = "Monster3" } };
        GameObject Effect_Start = Make("Effect_Start", null, 0, 0), Effect_Ball = Make("Effect_Ball", GM.Ball_Object, 0, 0);
        GM.Effect_Start_Scale_Tween = Grow(Effect_Start, 0.8f); GM.Effect_Start_Alpha_Tween = Fade(Effect_Start, 0.8f);
        GM.Effect_Ball_Scale_Tween = Grow(Effect_Ball, 0.5f); GM.Effect_Ball_Alpha_Tween = Fade(Effect_Ball, 0.5f);
        GM.particle_System = new[] { "Hit_Spark", "Hit_Ring", "Over_Burst" }.Select(n => Make(n, null, 0, 0).AddComponent<ParticleSystem>()).ToArray();
        GM.Particle_Color = new[] { new Color(1, 0.3f, 0.3f), new Color(0.3f, 1, 0.3f), new Color(0.3f, 0.5f, 1) };
        GM.Audio_Play = new[] { "Click", "Hit", "Shot", "Start" }.Select(n => Make(n, null, 0, 0).AddComponent<AudioSource>()).ToArray();
        // The UI, apart from the game world: a root scaled 2/1668 with widgets in pixels, seen by SubCamera of size 1.
        GM.SubCamera = Make("SubCamera", null, 100, 0, -10).AddComponent<Camera>(); GM.SubCamera.orthographicSize = 1;
        GameObject UI = Make("UI Root", null, 100, 0); UI.transform.localScale = Vector3.one * 0.001199041f; GM.My_ADS_Scale_Transform = UI.transform;
        Collider(Make("Background", UI, 0, 0), 2000, 2000);
        GM.Black_Object = Make("Black", UI, 0, 0, -2, false); Collider(GM.Black_Object, 2000, 2000);
        GM.Start_Object = Make("Start", UI, 0, 0, -1);
        foreach (var (Name, x, y) in new[] { ("Start", 0, -100), ("Aid", -300, -400), ("Rank", -100, -400), ("Achievement", 100, -400), ("NoADS", 300, -400), ("Restore", -300, -600), ("Facebook", -100, -600), ("Evaluation", 100, -600) })
            Button(Name, GM.Start_Object, x, y);
        GM.Sound_UI = Sprite_Button("Sound", GM.Start_Object, 300, -600, "Sound-on");
        GM.Last_Score_Text = Widget<UILabel>("Last", GM.Start_Object, 0, 300);
        GM.Main_Object = Make("Main", UI, 0, 0, -1, false);
        Button("Stop", GM.Main_Object, 380, 760);
        GM.Score_Text = Widget<UILabel>("Score", GM.Main_Object, 0, 600); GM.Score_Alpha_Tween = Fade(GM.Score_Text.gameObject, 0.3f);
        GM.Best_Text = new[] { Widget<UILabel>("Best", GM.Start_Object, 0, 400), Widget<UILabel>("Best", GM.Main_Object, 0, 700) };
        GM.Alert_Alpha_Tween = Fade(Make("New_Best", GM.Main_Object, 0, 500), 0.5f);
        GM.Perferct_Text = new[] { Widget<UILabel>("Perfect", GM.Main_Object, 0, 300), Widget<UILabel>("Perfect_Score", GM.Main_Object, 0, 200) };
        GM.Perferct_Alpha_Tween = GM.Perferct_Text.Select(t => Fade(t.gameObject, 0.5f)).ToArray();
        GM.Life_UI = new[] { Widget<UISprite>("Life", GM.Main_Object, -380, 760) }; GM.Life_UI[0].spriteName = "Life";
        GM.Stop_Object = Make("Stop", UI, 0, 0, -1, false); Button("Resume", GM.Stop_Object, 0, 100); Button("Back", GM.Stop_Object, 0, -100);
        GM.Aid_Object = Make("Aid", UI, 0, 0, -1, false); Button("Back", GM.Aid_Object, 0, -600);
        GM.Exit_Object = Make("Exit", UI, 0, 0, -3, false); GM.Exit_UI = Widget<UISprite>("Exit_Title", GM.Exit_Object, 0, 100); GM.Exit_UI.spriteName = "quit";
        Button("Yes", GM.Exit_Object, -150, -100); Button("No", GM.Exit_Object, 150, -100);
        GM.Evaluation_Object = Make("Rating", UI, 0, 0, -3, false);
        GM.Evaluation_Position_Tween = Slide(GM.Evaluation_Object, new Vector3(0, -300, -3), 0.3f); GM.Evaluation_Alpha_Tween = Fade(GM.Evaluation_Object, 0.3f);
        GM.Evaluation_UI = Enumerable.Range(1, 5).Select(i => Sprite_Button("Rate" + i, GM.Evaluation_Object, i * 150 - 450, 0, "Star_None"))
            .Append(Sprite_Button("Rate", GM.Evaluation_Object, 0, -200, "Rate_None")).ToArray();
        Button("Close", GM.Evaluation_Object, 350, 300);
        GM.Evaluation_Thanks_Object = Make("Thanks", UI, 0, 0, -3, false); Button("Close", GM.Evaluation_Thanks_Object, 0, -200);
        GM.My_ADS_Object = Make("House_Ad", UI, 0, 0, -3, false);
        GM.My_ADS_UI = Widget<UITexture>("My_ADS", GM.My_ADS_Object, 0, 0); GM.My_ADS_Collider = Collider(GM.My_ADS_UI.gameObject, 100, 100); Tween<TweenScale>(GM.My_ADS_UI.gameObject, 0.05f);
        GM.My_ADS_Close_Transform = Button("Close", GM.My_ADS_Object, 0, 0).transform;
        GM.Network_Object = Make("Network", UI, 0, 0, -3, false); GM.Network_UI = Widget<UISprite>("Network_Title", GM.Network_Object, 0, 0); GM.Network_UI.spriteName = "Error";
        Frames(6); // the first tenth of a second: Awake, Start and the coroutines that Start begins
        return GM;
    }
    private static float Bearing(Vector3 to) { Vector3 d = to - GM.Direction_Transform.position; return Mathf.Atan2(d.x, d.y) * Mathf.Rad2Deg; }
    public static string Screen_Line()
    {
        GameObject[] Panels = { GM.Start_Object, GM.Main_Object, GM.Stop_Object, GM.Aid_Object, GM.Exit_Object, GM.Evaluation_Object, GM.Evaluation_Thanks_Object, GM.My_ADS_Object, GM.Network_Object };
        string Targets = string.Join(" ", Object.FindObjectsOfType<SpriteRenderer>().Select(t => string.Format(CultureInfo.InvariantCulture, "{0}:{1:0.0}@({2:0.00},{3:0.00})", t.sprite.name, Bearing(t.transform.position), t.transform.position.x, t.transform.position.y)));
        return string.Format(CultureInfo.InvariantCulture, "[{0}] score {1} | {2} / {3} | last {4} | sound {5} | exit {6} | network {7} | life {8} | rating {9} | aim {10:0.0} | targets {11}",
            string.Join(" ", Panels.Where(p => p.activeSelf).Select(p => p.name)), GM.Score_Text.text, GM.Best_Text[0].text, GM.Best_Text[1].text, GM.Last_Score_Text.text, GM.Sound_UI.spriteName,
            GM.Exit_UI.spriteName, GM.Network_UI.spriteName, GM.Life_UI[0].spriteName, string.Join(",", GM.Evaluation_UI.Select(s => s.spriteName)), -GM.Direction_Transform.localEulerAngles.z, Targets);
    }
    public static void Frames(int count) { for (; count > 0 && Engine.Running; count--) Engine.Frame(); }
    private static string Tap(string name)
    {
        BoxCollider2D c = Object.FindObjectsOfType<BoxCollider2D>().Where(b => b.name == name).OrderBy(b => b.transform.position.z).FirstOrDefault();
        if (c == null) return "nothing named " + name + " on the screen";
        Vector3 p = GM.SubCamera.WorldToScreenPoint(c.transform.position); // a button that overhangs the screen is pressed at its edge
        Input.mousePosition = new Vector3(Math.Clamp(p.x, 0, Screen.width), Math.Clamp(p.y, 0, Screen.height)); Input.Button_Down = true; Engine.Frame(); Input.Button_Up = true; Engine.Frame();
        return Screen_Line();
    }
    public static string Command(string line)
    {
        string[] Words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string Verb = Words.Length > 0 ? Words[0] : string.Empty, Argument = Words.Length > 1 ? Words[1].Trim() : string.Empty;
        if (Verb == "tap") return Tap(Argument);
        if (Verb == "wait" && float.TryParse(Argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float Seconds)) Frames((int)Math.Round(Seconds * 60));
        else if (Verb == "back") { Input.Keys_Held.Add(KeyCode.Escape); Engine.Frame(); Input.Keys_Held.Remove(KeyCode.Escape); Engine.Frame(); }
        else if (Verb == "focus" && (Argument == "true" || Argument == "false")) { Engine.Focus(Argument == "true"); Engine.Frame(); }
        else if (Verb == "network" && (Argument == "on" || Argument == "off"))
            Application.internetReachability = Argument == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        else return "commands: tap NAME, wait SECONDS, back, focus true|false, network on|off, quit";
        return Screen_Line();
    }
    public static void Main()
    {
        Load(); Console.WriteLine(Screen_Line());
        for (string line; Engine.Running && (line = Console.ReadLine()) != null && line.Trim() != "quit";) Console.WriteLine(Command(line));
        Engine.Quit();
    }
}
