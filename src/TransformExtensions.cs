using UnityEngine;

// this static class "extends" the Transform class
// all methods have to be static and the first param is the expanded class
// when you call the method it is as if it were an actual method on the class
// NOTE - you should create a separate file for each extension class
//   i.e. this would be in a file named TransformExtensions.cs
public static class TransformExtensions {
	// sets the x position on the transform
	public static void SetPosX( this Transform t, float x )
	{
		// create a new Vector3 using local x, and existing y/z
		t.position = new Vector3( x,  t.position.y,  t.position.z );
	}
	
	// sets the y position on the transform
	public static void SetPosY( this Transform t, float y )
	{
		// create a new Vector3 using local y, and existing x/z
		t.position = new Vector3( t.position.x,  y,  t.position.z );
	}
	
	// sets the z position on the transform
	public static void SetPosZ( this Transform t, float z )
	{
		// create a new Vector3 using local z, and existing x/y
		t.position = new Vector3( t.position.x,  t.position.y,  z );
	}

    // Same functions as above, but uses local position
    public static void SetLocalPosX(this Transform t, float x)
    {
        t.localPosition = new Vector3( x, t.localPosition.y, t.localPosition.z );
    }
    
    public static void SetLocalPosY(this Transform t, float y)
    {
        t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z);
    }
    
    public static void SetLocalPosZ(this Transform t, float z)
    {
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, z);
    }
}
