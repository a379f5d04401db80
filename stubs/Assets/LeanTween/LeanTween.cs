// Stand-in for LeanTween, a tween library: value and moveLocalX tweens with a delay and an ease,
// advanced every frame by one hidden runner object; a tween whose object is destroyed ends.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only two ease types exist here; LeanTween itself offers many more.
/// </summary>
public enum LeanTweenType { linear, easeInOutSine }

/// <summary>
/// Offers only setEase and setDelay; the library's descriptor also has setters such as
/// setOnComplete and setLoopPingPong.
/// </summary>
public class LTDescr
{
    internal GameObject target;
    internal Action<float> onUpdate;
    internal bool moveLocalX, started;
    internal float from, to, time, delay, passed;
    internal LeanTweenType ease = LeanTweenType.linear;

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }
}

public class LeanTween : MonoBehaviour
{
    static LeanTween s_Runner;
    static readonly List<LTDescr> s_Tweens = new List<LTDescr>();

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time) =>
        Add(new LTDescr { target = gameObject, onUpdate = callOnUpdate, from = from, to = to, time = time });

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) =>
        Add(new LTDescr { target = gameObject, moveLocalX = true, to = to, time = time });

    static LTDescr Add(LTDescr tween)
    {
        if (s_Runner == null)
        {
            var go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            s_Runner = go.AddComponent<LeanTween>();
            s_Tweens.Clear();
        }
        s_Tweens.Add(tween);
        return tween;
    }

    void Update()
    {
        foreach (LTDescr t in s_Tweens.ToArray())
        {
            if (t.target == null) { s_Tweens.Remove(t); continue; }
            t.passed += Time.deltaTime;
            if (t.passed < t.delay) continue;
            if (!t.started && t.moveLocalX) t.from = t.target.transform.localPosition.x;
            t.started = true;
            float k = t.time <= 0 ? 1 : Mathf.Clamp01((t.passed - t.delay) / t.time);
            if (t.ease == LeanTweenType.easeInOutSine) k = -(Mathf.Cos(Mathf.PI * k) - 1) / 2;
            float v = t.from + (t.to - t.from) * k;
            try
            {
                if (t.moveLocalX)
                {
                    Vector3 p = t.target.transform.localPosition;
                    t.target.transform.localPosition = new Vector3(v, p.y, p.z);
                }
                else t.onUpdate(v);
            }
            catch (Exception e) { Engine.LogException(e); }
            if (t.passed - t.delay >= t.time) s_Tweens.Remove(t);
        }
    }
}
