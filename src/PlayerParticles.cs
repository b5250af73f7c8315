/*
 * Holds the player's stagger particle prefabs and plays a random one at a given position.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PlayerParticles : ActorParticles
{
    public List<GameObject> stagger;

    public void Stagger (Vector3 position)
    {
        ParticleController.PlayRandomParticle (stagger, position);
    }
}
