/*
 * Times four ways of moving the object by the same offset on each physics step, and keeps a
 * running total for each. The four are assigning position through base.transform, assigning it
 * through a Transform stored in Start, and calling Translate through each. Every five seconds of
 * game time it logs the ratios between the totals and the raw totals.
 */
using UnityEngine;

public class TransformPositionSanity : MonoBehaviour
{
	private float transformTime;

	private float transformTranslateTime;

	private float cachedTransformTime;

	private float cachedTransformTranslateTime;

	private Transform cachedTransform;

	private float nextPrintResultTime;

	private float printDelayDuration = 5f;

	/// <summary>
	/// Translate without a Space argument moves along local axes, so its displacement matches the
	/// position assignments only while the object is unrotated.
	/// </summary>
	private Vector3 offset = new Vector3(0.1f, 0.2f, 0.3f);

	private void Start()
	{
		cachedTransform = base.transform;
	}

	private void FixedUpdate()
	{
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		// Each step applies the offset four times, so the object drifts steadily for as long as
		// this component runs.
		base.transform.position += offset;
		transformTime += Time.realtimeSinceStartup - realtimeSinceStartup;
		realtimeSinceStartup = Time.realtimeSinceStartup;
		cachedTransform.position += offset;
		cachedTransformTime += Time.realtimeSinceStartup - realtimeSinceStartup;
		realtimeSinceStartup = Time.realtimeSinceStartup;
		base.transform.Translate(offset);
		transformTranslateTime += Time.realtimeSinceStartup - realtimeSinceStartup;
		realtimeSinceStartup = Time.realtimeSinceStartup;
		cachedTransform.Translate(offset);
		cachedTransformTranslateTime += Time.realtimeSinceStartup - realtimeSinceStartup;
	}

	public void LateUpdate()
	{
		if (Time.time > nextPrintResultTime)
		{
			PrintResults();
			nextPrintResultTime = Time.time + printDelayDuration;
		}
	}

	public void PrintResults()
	{
		// A ratio above 1 means the first method was slower; totals of 0.02 and 0.01 seconds give
		// 2.
		Debug.Log("Position/Translate: " + transformTime / transformTranslateTime + ", CachedPosition/CachedTranslate: " + cachedTransformTime / cachedTransformTranslateTime + ", Position/CachedTranslate: " + transformTime / cachedTransformTranslateTime);
		Debug.Log("Position: " + transformTime + ", Cached Position: " + cachedTransformTime + ", Translate: " + transformTranslateTime + ", Cached Translate: " + cachedTransformTranslateTime);
	}
}
