// Stand-in for 2D Toolkit's camera: a pixel-perfect 320×480 screen; it only answers its resolution.
using UnityEngine;

// The resolution the camera renders at.
public class tk2dCameraResolutionOverride
{
	public int width;
	public int height;
}

public class tk2dCamera : MonoBehaviour
{
	public int nativeResolutionWidth = 320;
	public int nativeResolutionHeight = 480;

	public tk2dCameraResolutionOverride CurrentResolutionOverride
	{
		get
		{
			tk2dCameraResolutionOverride res = new tk2dCameraResolutionOverride();
			res.width = nativeResolutionWidth;
			res.height = nativeResolutionHeight;
			return res;
		}
	}
}
