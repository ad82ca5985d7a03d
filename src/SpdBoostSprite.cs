/*
 * Fades a trail copy from full alpha by fadeSpd per second and destroys it once alpha reaches 0;
 * with fadeSpd 2 that takes half a second.
 */
using UnityEngine;

public class SpdBoostSprite : MonoBehaviour {

	public float fadeSpd;
	private tk2dBaseSprite sprite;
	private float alpha = 1;
	
	void Start () {
		sprite = GetComponent<tk2dBaseSprite>();
	}
	
	void LateUpdate () {
		
		alpha -= fadeSpd * Time.deltaTime;
		sprite.color = new Color(1,1,1,alpha);
		
		if(alpha <= 0)
		{
			Destroy(gameObject);
		}
	}
}
