/// <summary>
/// Base of an actor's particle sets: lists of effect prefabs, each played through
/// ParticleController at the actor's position.
/// </summary>
[System.Serializable]
public class ActorParticles
{
}
