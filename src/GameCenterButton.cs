/*
 * A button whose press does nothing, replacing the base class log message.
 */
using UnityEngine;

public class GameCenterButton : BaseButton
{
	public override void pushedButton()
	{
	}
}
