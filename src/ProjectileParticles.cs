/*
 * Plays a random deflect particle effect at the given position.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProjectileParticles : ActorParticles
{
	public List<GameObject> deflect;

	public void Deflect(Vector3 position)
	{
		ParticleController.PlayRandomParticle(deflect, position);
	}
}
