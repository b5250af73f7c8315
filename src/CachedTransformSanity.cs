/*
 * Measures, on every physics step, how long a zero-offset position update takes through
 * base.transform and through a Transform reference stored in Start, and adds each duration to its
 * own running total. Every five seconds of game time it logs the ratio of the two totals, where a
 * value above 1 means the uncached access took longer overall.
 */
using UnityEngine;

public class CachedTransformSanity : MonoBehaviour
{
	private float transformTime;

	private float cachedTransformTime;

	private Transform cachedTransform;

	private float nextPrintResultTime;

	private float printDelayDuration = 5f;

	private void Start()
	{
		cachedTransform = base.transform;
	}

	/// <summary>
	/// Both writes add Vector3.zero, so the object never moves and only the cost of the access and
	/// assignment is timed.
	/// </summary>
	private void FixedUpdate()
	{
		float startTime = Time.realtimeSinceStartup;
		base.transform.position += Vector3.zero;
		transformTime += Time.realtimeSinceStartup - startTime;
		startTime = Time.realtimeSinceStartup;
		cachedTransform.position += Vector3.zero;
		cachedTransformTime += Time.realtimeSinceStartup - startTime;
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
		Debug.Log("Time/Cached Time: " + transformTime / cachedTransformTime);
	}
}
