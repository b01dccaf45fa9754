// Stand-in for the Daikon Forge GUI library's animation classes (dfTweenFloat, dfTweenGroup,
// dfAnimatedFloat), timed on the engine's clock.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Animates the float property named MemberName of Target from StartValue to EndValue over Length
// seconds.
public class dfTweenFloat : MonoBehaviour
{
	public Component Target;
	public string MemberName;
	public float StartValue;
	public float EndValue;
	public float Length;

	public void Play () { StartCoroutine (Run ()); }

	IEnumerator Run ()
	{
		var value = new dfAnimatedFloat (StartValue, EndValue, Length);
		while (Time.realtimeSinceStartup < value.end) {
			Set (value);
			yield return null;
		}
		Set (EndValue);
	}

	void Set (float value) { Target.GetType ().GetProperty (MemberName).SetValue (Target, value); }
}

public class dfTweenGroup : MonoBehaviour
{
	public List<dfTweenFloat> Tweens = new List<dfTweenFloat> ();

	public void Play () { Tweens.ForEach (tween => tween.Play ()); }
}

// The value at the time since it was made, moving from start to end over the given seconds.
public class dfAnimatedFloat
{
	float startValue, endValue, startTime;
	internal float end;

	public dfAnimatedFloat (float start, float end, float seconds)
	{
		startValue = start;
		endValue = end;
		startTime = Time.realtimeSinceStartup;
		this.end = startTime + seconds;
	}

	public static implicit operator float (dfAnimatedFloat animated)
	{
		float length = animated.end - animated.startTime;
		float t = length <= 0 ? 1 : Mathf.Clamp ((Time.realtimeSinceStartup - animated.startTime) / length, 0, 1);
		return animated.startValue + (animated.endValue - animated.startValue) * t;
	}
}
