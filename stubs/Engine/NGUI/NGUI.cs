// Stand-in for the NGUI widgets and tweens the scripts use: labels and sprites with colour and alpha,
// panels, buttons that run their onClick only while enabled, a grid that lays out its active
// children, and tweens that move their value from `from` to `to` over their duration (in real
// time, as NGUI tweens ignore the time scale).
using System;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public virtual float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public override float alpha { get { return color.a; } set { color.a = value; } }
}

/// <summary>A placeholder font: only its name.</summary>
public class UIFont : UnityEngine.Object { }

public class UILabel : UIWidget
{
    public string text = "";
    public UIFont bitmapFont;
}

public class UISprite : UIWidget
{
    public float fillAmount = 1f;
}

public class UIPanel : UIRect
{
    public Vector2 clipOffset;
}

public class UIButtonScale : MonoBehaviour { }

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
    /// <summary>What the scene wires the button to.</summary>
    public Action onClick;

    void OnClick()
    {
        if (enabled && onClick != null)
            onClick();
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    public void Reposition()
    {
        int column = 0;
        foreach (Transform child in transform.children)
            if (child.gameObject.activeSelf)
                child.localPosition = new Vector3(column++ * cellWidth, 0, 0);
    }

    void Update()
    {
        Reposition();
        enabled = false;
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 0.5f;
    float factor;
    int direction = 1;

    public void ResetToBeginning()
    {
        factor = direction > 0 ? 0f : 1f;
        Sample(factor);
    }

    public void PlayForward() { Play(1); }

    public void PlayReverse() { Play(-1); }

    void Play(int towards)
    {
        direction = towards;
        enabled = true;
    }

    internal void Restart()
    {
        direction = 1;
        factor = 0f;
        enabled = true;
    }

    void Update()
    {
        factor = duration <= 0f ? (direction > 0 ? 1f : 0f) : Mathf.Clamp01(factor + direction * Time.unscaledDeltaTime / duration);
        Sample(factor);
        if (factor == (direction > 0 ? 1f : 0f))
            enabled = false;
    }

    protected abstract void Sample(float f);
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    float own = 1f;

    public float value
    {
        get { UIRect r = GetComponent<UIRect>(); return r != null ? r.alpha : own; }
        set { UIRect r = GetComponent<UIRect>(); if (r != null) r.alpha = value; else own = value; }
    }

    protected override void Sample(float f) { value = from + (to - from) * f; }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
        tween.from = tween.value;
        tween.to = alpha;
        tween.duration = duration;
        tween.Restart();
        return tween;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}
