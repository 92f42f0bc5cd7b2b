// Stand-in for NGUI, the UI kit: widgets with their sizes, sprites, labels and textures, and the tweens that move
// them in scaled time. Nothing is drawn.
using UnityEngine;
public class UIWidget : MonoBehaviour
{
    public int width = 100, height = 100; public float alpha = 1;
    public Vector2 localSize { get { return new Vector2(width, height); } }
}
public class UISprite : UIWidget { public string spriteName; }
public class UILabel : UIWidget { public string text = string.Empty; }
public class UITexture : UIWidget
{
    public Texture mainTexture;
    public void MakePixelPerfect() { if (mainTexture != null) { width = mainTexture.width; height = mainTexture.height; } }
}
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public Style style; public float duration = 1, delay; public AnimationCurve animationCurve = new AnimationCurve();
    private float Elapsed;
    public void Play() { enabled = true; }
    public void ResetToBeginning() { Elapsed = 0; Sample(0); }
    private void Update()
    {
        Elapsed += Time.deltaTime;
        float t = System.Math.Max(0, Elapsed - delay) / duration;
        if (style == Style.Once && t >= 1) { Sample(1); enabled = false; return; }
        Sample(animationCurve.Evaluate(style == Style.PingPong ? 1 - System.Math.Abs(1 - t % 2) : t % 1));
    }
    protected abstract void Sample(float factor);
}
public class TweenPosition : UITweener { public Vector3 from, to; protected override void Sample(float f) { transform.localPosition = from + (to - from) * f; } }
public class TweenRotation : UITweener { public Vector3 from, to; protected override void Sample(float f) { transform.localEulerAngles = from + (to - from) * f; } }
public class TweenScale : UITweener { public Vector3 from = Vector3.one, to = Vector3.one; protected override void Sample(float f) { transform.localScale = from + (to - from) * f; } }
public class TweenAlpha : UITweener
{
    public float from = 1, to = 1;
    protected override void Sample(float f) { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = from + (to - from) * f; }
}
