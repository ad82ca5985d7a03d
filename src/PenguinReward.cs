/*
 * Paces the reward penguin back and forth. Each iTween leg moves 100 units over 4 s at a steady
 * speed, and its oncomplete callback starts the opposite leg. Each leg first flips the sprite's x
 * scale to face the way it travels.
 */
using UnityEngine;
using System.Collections;

public class PenguinReward : SecretReward {

	tk2dSprite _sprite;
	
	protected override void Start () {
		base.Start();
		_sprite = GetComponent<tk2dSprite>();
		moveRight();
	}
	
	private void moveRight()
	{
		Vector3 scale = _sprite.scale;
		scale.x = -1.0f;
		_sprite.scale = scale;
		
		Hashtable hash;
		hash = iTween.Hash("x", 100, "time", 4.0f, "easetype", "linear", "oncomplete", "moveLeft");
		iTween.MoveBy(gameObject, hash);
	}
	
	private void moveLeft()
	{
		Vector3 scale = _sprite.scale;
		scale.x = 1.0f;
		_sprite.scale = scale;	
		
		Hashtable hash;
		hash = iTween.Hash("x", -100, "time", 4.0f, "easetype", "linear", "oncomplete", "moveRight");
		iTween.MoveBy(gameObject, hash);
	}
}
