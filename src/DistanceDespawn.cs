using UnityEngine;

/// <summary>
/// Despawns its actor once it is farther from the hero than EnemyConstants.despawnDistance, so
/// actors left behind or flown off do not stay in play.
/// </summary>
public class DistanceDespawn : MonoBehaviour
{
	private ActorController actorController;

	private void FixedUpdate()
	{
		if (actorController == null)
		{
			actorController = GetComponent<ActorController>();
		}
		if (actorController == null || GameController.playerController == null || !actorController.CanDespawn())
		{
			return;
		}
		if (Mathf.Abs(transform.position.x - GameController.playerController.transform.position.x) > EnemyConstants.Instance.despawnDistance)
		{
			actorController.Despawn();
		}
	}
}
