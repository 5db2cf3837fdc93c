/*
 * Holds references to a gun's particle systems and has no behaviour.
 */
using UnityEngine;

public class GunController : MonoBehaviour {
	public ParticleSystem[] infernoParticles;
	public ParticleSystem gunFireParticle;
}
