/*
 * Destroys its game object killTime seconds after Start.
 */
using UnityEngine;

public class ParticleKill : MonoBehaviour
{
	
	public float killTime;

	void Start ()
	{
		Destroy(gameObject, killTime);
	}

}
