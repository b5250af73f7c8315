/*
 * Holds one particle effect's name and position so ExecuteQueue can play it in turn, through
 * ParticleController.PlayParticle, when it reaches this item.
 */
using UnityEngine;

/// <summary>
/// Plays a particle effect through ExecuteQueue.
/// </summary>
public class ParticleExecutable : ImmediateExecutable
{
	public string particleName;

	public Vector3 position;

	public ParticleExecutable(string particleName, Vector3 position) : base(0)
	{
		this.particleName = particleName;
		this.position = position;
	}

	public override void Execute()
	{
		// A null particleName plays nothing.
		ParticleController.PlayParticle(particleName, position);
	}
}
