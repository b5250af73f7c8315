using UnityEngine;

/// <summary>
/// Plays a particle effect through ExecuteQueue. It reports done at once and cannot run while any
/// dialog is active.
/// </summary>
public class ParticleExecutable : Executable
{
	public string particleName;

	public Vector3 position;

	public ParticleExecutable(string particleName, Vector3 position)
	{
		this.particleName = particleName;
		this.position = position;
	}

	void Executable.Execute()
	{
		ParticleController.PlayParticle(particleName, position);
	}

	bool Executable.Completed
	{
		get
		{
			return true;
		}
	}

	bool Executable.CanExecute
	{
		get
		{
			return !DialogController.DialogsActive;
		}
	}

	bool Executable.PersistsBetweenScenes
	{
		get
		{
			return false;
		}
	}

	bool Executable.ExecutesBetweenScenes
	{
		get
		{
			return false;
		}
	}

	int Executable.Priority
	{
		get
		{
			return 0;
		}
	}
}
