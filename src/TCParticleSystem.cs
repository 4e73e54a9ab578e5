/*
 * A MonoBehaviour holding a ParticleSystem reference, with an empty Start.
 */
using UnityEngine;

public class TCParticleSystem : MonoBehaviour {

    ParticleSystem ps;

	void Start () {
		
	}
}
