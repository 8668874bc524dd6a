/*
 * Asset that groups particle systems; scene visual data lists these in targetParticles.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleSystemKey : ScriptableObject
{
    public List<ParticleSystem> systems = new List<ParticleSystem>();
}
