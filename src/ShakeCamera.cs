/*
 * DoShake runs a coroutine that offsets the local x and y by up to shakeIntensity each frame. It
 * adds deltaTime until shakeDuration is reached, then restores the position saved at its start.
 * isShakeRunning is true meanwhile.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the camera it sits on for shakeDuration seconds.
/// </summary>
public class ShakeCamera : MonoBehaviour
{
	public float shakeIntensity;
	public bool isShakeRunning;
	public float shakeDuration = 0.5f;

	public void DoShake()
	{
		StartCoroutine(Shake());
	}

	IEnumerator Shake()
	{
		Vector3 originalPosition = transform.localPosition;
		isShakeRunning = true;
		float elapsed = 0;
		while (elapsed < shakeDuration)
		{
			transform.localPosition = originalPosition + new Vector3(Random.Range(-shakeIntensity, shakeIntensity), Random.Range(-shakeIntensity, shakeIntensity), 0);
			elapsed += Time.deltaTime;
			yield return null;
		}
		transform.localPosition = originalPosition;
		isShakeRunning = false;
	}
}
