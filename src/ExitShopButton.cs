/*
 * Forwards a press to the ShopKeeper on this button's parent object.
 */
using UnityEngine;

public class ExitShopButton : BaseButton
{
	public override void pushedButton()
	{
		ShopKeeper shop = transform.parent.GetComponent<ShopKeeper>();
		shop.exitShop();
	}
}
