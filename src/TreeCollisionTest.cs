/*
 * Each Space press plays the tree collision animation and emits 65 particles from the snow system.
 * Start looks both up by name, replacing any inspector values.
 */
using UnityEngine;

public class TreeCollisionTest : MonoBehaviour {
	public ParticleSystem snowEmitter;
	public tk2dSpriteAnimator treeAnim;
	
	void Start () {
		treeAnim = GameObject.Find("treeColAnim").GetComponent<tk2dSpriteAnimator>();
		snowEmitter = GameObject.Find("snowSystem").particleSystem;
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Space))
		{
			treeAnim.Play();
			snowEmitter.Emit(65);
		}
	}
}
