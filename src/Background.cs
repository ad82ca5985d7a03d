/*
 * Keeps three background sprites tiling the view vertically. Every frame, each sprite the camera
 * has left far behind is moved to the other end of the three-sprite strip, so the same sprites can
 * cover an endless scroll in either direction.
 */
using System.Collections;
using UnityEngine;

public class Background : MonoBehaviour {

	public tk2dSprite _spriteOne;
	public tk2dSprite _spriteTwo;
	public tk2dSprite _spriteThree;
	private tk2dCamera _camera;
	private ArrayList _sprites;
	
	// Use this for initialization
	void Start () {
		_camera = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>();
		// The list's Count (three) sets how many sprite heights a wrapping sprite jumps.
		_sprites = new ArrayList() { _spriteOne, _spriteTwo, _spriteThree };
	}
	
	// Update is called once per frame
	void Update () {
		foreach(tk2dSprite sprite in _sprites) {
			
			Vector3 cameraPoint = _camera.transform.position;
			float cameraY = cameraPoint.y;
			float spriteHeight = sprite.GetBounds().size.y;
			float spriteBottomY = sprite.transform.position.y - spriteHeight;
			float spriteY = sprite.transform.position.y;
			
			// With spriteBottomY = y - height, the test fires when the camera is more than two
			// heights below the sprite's y. Example: height 10 and sprite y 0 means a camera below
			// -20 moves the sprite down 30, and a camera above 10 moves it up 30. The jump spans
			// the strip exactly only when all three sprites share one height.
			if(cameraY < spriteBottomY - spriteHeight) {
				sprite.transform.Translate(Vector3.down * spriteHeight * (_sprites.Count));
			}
			else if(cameraY > spriteY + spriteHeight) {
				sprite.transform.Translate(Vector3.up * spriteHeight * (_sprites.Count));
			}
			
		}
	}
}
