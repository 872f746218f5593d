/*
 * Lets callers play this object's ParticleSystem; PlaySpecial needs Start to have run first.
 */
using UnityEngine;
using VelteLix;
public class TimeIntervalForInstructor : MonoBehaviour {
	private ParticleSystem _particle;
	
	// Use this for initialization
	void Start () 
	{
		_particle = GetComponent<ParticleSystem>();
	}
	
	public void PlaySpecial()
	{
		_particle.Play();
	}
}
