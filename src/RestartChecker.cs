/*
 * Turns off this object's collider when told a restart is happening.
 */
using UnityEngine;

public class RestartChecker : MonoBehaviour
{
	public void setIsRestart ()
	{
		collider.enabled = false;
	}
}
