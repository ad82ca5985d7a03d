using UnityEngine;

public static class tk2dSpriteExtensions {
	// sets the x scale on the sprite
	public static void SetScaleX( this tk2dSprite s, float x )
	{
		// create a new Vector3 using local x, and existing y/z
		s.scale = new Vector3( x,  s.scale.y,  s.scale.z );
	}
	
	// sets the y scale on the sprite
	public static void SetScaleY( this tk2dSprite s, float y )
	{
		// create a new Vector3 using local y, and existing x/z
		s.scale = new Vector3( s.scale.x,  y,  s.scale.z );
	}
	
	// sets the z scale on the sprite
	public static void SetScaleZ( this tk2dSprite s, float z )
	{
		// create a new Vector3 using local z, and existing x/y
		s.scale = new Vector3( s.scale.x,  s.scale.y,  z );
	}
}
