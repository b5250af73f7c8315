using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the current segment's enemies on both sides of the hero, spawnDistance away. Each side
/// walks its enemy sequence: step i waits its delay (element i of the side's delay sequence, the
/// last one for steps past its end), then picks one name of the step's group by weight and spawns
/// that enemy, or that ball. Any other name is an empty pick that spawns nothing; after the side's
/// MaxEnemyNull empty picks in a row the next pick is among known names only (0 or less: no
/// limit).
/// After the last step the side goes on from its repeat start (negative: the side is done). While
/// a cap is reached (maxEnemies in all, maxEnemiesOnLeft or maxEnemiesOnRight on the side; 0 or
/// less: none), a due spawn waits spawnSkippedDelay and tries again. Time counts only while the
/// battle is on, the endless waves don't hold spawning and no tutorial step blocks actions. A new segment starts
/// both sides over.
/// </summary>
public class EnemySpawningController : MonoBehaviour
{
	private const int left = 0;

	private const int right = 1;

	private SegmentDefinition segmentDefinition;

	private int[] indices = new int[2];

	private float[] timers = new float[2];

	private int[] emptyPicks = new int[2];

	private void Awake()
	{
		GameController.gameController.SegmentDefinitionChanged += OnSegmentDefinitionChanged;
	}

	private void OnSegmentDefinitionChanged(SegmentDefinition segment)
	{
		segmentDefinition = segment;
		ResetIndices();
	}

	public void ResetIndices()
	{
		for (int side = left; side <= right; side++)
		{
			indices[side] = 0;
			emptyPicks[side] = 0;
			timers[side] = Delay(side, 0);
		}
	}

	private void FixedUpdate()
	{
		GameController gameController = GameController.gameController;
		if (segmentDefinition == null || !gameController.GameOn || gameController.endlessWaveController.HoldsSpawning || TutorialController.blockActions)
		{
			return;
		}
		for (int side = left; side <= right; side++)
		{
			timers[side] -= Time.deltaTime;
			if (timers[side] <= 0f)
			{
				SpawnNext(side);
			}
		}
	}

	private void SpawnNext(int side)
	{
		List<Dictionary<string, float>> sequence = side == left ? segmentDefinition.leftEnemySequence : segmentDefinition.rightEnemySequence;
		if (indices[side] < 0 || indices[side] >= sequence.Count)
		{
			return;
		}
		if (CapReached(side))
		{
			timers[side] = segmentDefinition.spawnSkippedDelay;
			return;
		}
		int maxEmpty = side == left ? segmentDefinition.leftMaxEnemyNull : segmentDefinition.rightMaxEnemyNull;
		if (Spawn(PickName(sequence[indices[side]], maxEmpty > 0 && emptyPicks[side] >= maxEmpty), side))
		{
			emptyPicks[side] = 0;
		}
		else
		{
			emptyPicks[side]++;
		}
		indices[side]++;
		if (indices[side] >= sequence.Count)
		{
			indices[side] = side == left ? segmentDefinition.leftRepeatStart : segmentDefinition.rightRepeatStart;
		}
		timers[side] = Delay(side, indices[side]);
	}

	private float Delay(int side, int index)
	{
		List<float> delays = side == left ? segmentDefinition.leftDelaySequence : segmentDefinition.rightDelaySequence;
		return delays.ClampedElementAtIndex(index);
	}

	/// <summary>
	/// The side an enemy is on is the one it faces away from.
	/// </summary>
	private bool CapReached(int side)
	{
		int sideCap = side == left ? segmentDefinition.maxEnemiesOnLeft : segmentDefinition.maxEnemiesOnRight;
		int count = 0;
		int sideCount = 0;
		foreach (EnemyController enemyController in GameController.obstacleMovementController.EnemyControllers)
		{
			count++;
			if (enemyController.Direction == -SideDirection(side))
			{
				sideCount++;
			}
		}
		return (segmentDefinition.maxEnemies > 0 && count >= segmentDefinition.maxEnemies) || (sideCap > 0 && sideCount >= sideCap);
	}

	private string PickName(Dictionary<string, float> group, bool knownOnly)
	{
		float totalWeight = 0f;
		foreach (KeyValuePair<string, float> pair in group)
		{
			if (!knownOnly || Known(pair.Key))
			{
				totalWeight += pair.Value;
			}
		}
		float pick = Random.value * totalWeight;
		foreach (KeyValuePair<string, float> pair in group)
		{
			if (knownOnly && !Known(pair.Key))
			{
				continue;
			}
			pick -= pair.Value;
			if (pick <= 0f)
			{
				return pair.Key;
			}
		}
		return null;
	}

	private static bool Known(string name)
	{
		return MetaData.Instance.enemyDefinitions.ValueForKey(name) != null || MetaData.Instance.ballDefinitions.ValueForKey(name) != null;
	}

	/// <summary>
	/// Spawns the enemy or ball of that name; false for an empty pick.
	/// </summary>
	private bool Spawn(string name, int side)
	{
		if (!Known(name))
		{
			return false;
		}
		Vector3 heroPosition = GameController.playerController.CachedPosition;
		Vector3 position = new Vector3(heroPosition.x + SideDirection(side) * EnemyConstants.Instance.spawnDistance, heroPosition.y, heroPosition.z);
		EnemyDefinition enemyDefinition = MetaData.Instance.enemyDefinitions.ValueForKey(name);
		if (enemyDefinition != null)
		{
			MonoBehaviorSingleton<GameObjectPool>.Instance.Retrieve(enemyDefinition.prefabName, position, name).GetComponent<EnemyController>().Spawn(enemyDefinition, -SideDirection(side));
			return true;
		}
		BallDefinition ballDefinition = MetaData.Instance.ballDefinitions[name];
		MonoBehaviorSingleton<GameObjectPool>.Instance.Retrieve(ballDefinition.prefabName, position, name).GetComponent<BallController>().Spawn(ballDefinition, -SideDirection(side));
		return true;
	}

	private static int SideDirection(int side)
	{
		return side == left ? -1 : 1;
	}
}
