// Small working replacement for NGUI, written from its callers: tweens that move their values over frames.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays once from 'from' to 'to' over duration seconds, after delay seconds, forward or in reverse.
/// It runs while enabled, switches itself off at the end and then runs onFinished.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	private float factor;
	private bool forward = true;
	private bool started;
	private float startTime;

	protected abstract void Sample(float t);

	private void Update()
	{
		if (!started) { started = true; startTime = Time.time + delay; return; }
		if (Time.time < startTime) return;
		factor += (duration > 0 ? Time.deltaTime / duration : 1f) * (forward ? 1 : -1);
		if (factor >= 1f || factor <= 0f)
		{
			factor = Mathf.Clamp01(factor);
			Sample(factor);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else Sample(factor);
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }
	public void Play(bool forward)
	{
		this.forward = forward;
		if (!enabled) { enabled = true; started = false; }
	}

	public void ResetToBeginning()
	{
		started = false;
		factor = forward ? 0f : 1f;
		Sample(factor);
	}

	public void SetOnFinished(EventDelegate.Callback callback) { EventDelegate.Set(onFinished, callback); }
	public void AddOnFinished(EventDelegate.Callback callback) { EventDelegate.Add(onFinished, callback); }

	/// <summary>Starts a tween of type T on go from its current value; a zero duration jumps to the end.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
		comp.started = false;
		comp.forward = true;
		comp.factor = 0f;
		comp.delay = 0f;
		comp.duration = duration;
		comp.enabled = true;
		return comp;
	}

	protected static void Finish(UITweener comp)
	{
		if (comp.duration > 0f) return;
		comp.factor = 1f;
		comp.Sample(1f);
		comp.enabled = false;
	}
}

/// <summary>Fades the widget or panel on its object; without one it keeps the alpha in value.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	[SerializeField] private float mValue = 1f;

	public float value
	{
		get { var r = GetComponent<UIRect>(); return r != null ? r.alpha : mValue; }
		set { var r = GetComponent<UIRect>(); if (r != null) r.alpha = value; mValue = value; }
	}
	protected override void Sample(float t) { value = Mathf.Lerp(from, to, t); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		var comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		Finish(comp);
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float t) { transform.localScale = Vector3.Lerp(from, to, t); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		var comp = Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		Finish(comp);
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
}

/// <summary>from and to are Euler angles.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float t) { transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), t); }
}
