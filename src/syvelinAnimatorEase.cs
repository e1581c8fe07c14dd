/*
 * Easing kinds, where ExpoOut is the same value as OutExpo, and the exponential ease-out curve.
 */
using UnityEngine;

//
//  Easing functions of the animators
//
public class syvelinAnimatorEase
{
	public enum EType
	{
		OutLinear,
		OutExpo,
		ExpoOut = OutExpo
	}

	public static float OutExpo(float start, float end, float delta)
	{
		delta = Mathf.Clamp01(delta);
		// At delta 0.5 the ease is 1 − 2^−5 = 0.96875. Delta 1 is set to exactly 1, because 1 −
		// 2^−10 falls short of it.
		float _ease = delta >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * delta);
		return start + (end - start) * _ease;
	}

}
