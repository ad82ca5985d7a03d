/*
 * A yeti keeps Obstacle's visibility, depth and collision handling. A non-standing yeti, once its
 * y is above the camera's y while the camera is not panning, walks off screen in 3 seconds. A
 * standing yeti plays its stand clip every frame.
 */
using UnityEngine;

public class Yeti : Obstacle {
	
	public bool _stander;
	
	private tk2dAnimatedSprite _sprite;
	private bool _moving;
	private tk2dCamera _camera;
	private SlalomCam _slalomCam;
	
	
	public override void Start () {
		base.Start();
		_sprite = GetComponent<tk2dAnimatedSprite>();
		_moving = false;
		_camera = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>();
		_slalomCam = _camera.GetComponent<SlalomCam>();
	}
	
	public override void Update ()
	{
		base.Update();
		if(!_stander && !_moving && !_slalomCam._panning)
		{
			float cameraTop = _camera.transform.position.y + _camera.nativeResolutionHeight;
			float dist = cameraTop - transform.position.y;
			if(dist < _camera.nativeResolutionHeight)
			{
				float horMove = _camera.transform.position.x;
				float yetiWidth = Mathf.Abs(_sprite.GetBounds().size.x);
				
				// The opposite of Penguin: a negative x scale walks past the left edge, a positive
				// one past the right.
				if(_sprite.scale.x < 0)
				{
					horMove-=yetiWidth;
				}
				else
				{
					horMove+=_camera.nativeResolutionWidth + yetiWidth;
				}
				
				// ValueTo calls moveTweenUpdate by name with each tweened value, so only x changes
				// and y and z are left alone.
				var hashValTo = iTween.Hash("onupdate", "moveTweenUpdate", "from", transform.position.x, "to", horMove, "easetype", "linear", "time", 3);
				iTween.ValueTo(gameObject, hashValTo);
				
				_moving = true;
				_sprite.Play("YetiWalk");
			}
		}
		else if(_stander)
		{
			_sprite.Play("YetiStand");
		}
	}
	
	public void moveTweenUpdate (float val)
	{
		transform.SetPosX(val);
	}
	
}
