/*
 * Drives one AdMob smart banner anchored at the lower left, shown when the player dies and hidden
 * on respawn or when going to the menu.
 */
using UnityEngine;

public class AdManager : MonoBehaviour
{
    GoogleMobileAdBanner _banner;
    
    // Use this for initialization
    void Start ()
    {
        SA_Singleton<AndroidAdMobController>.instance.Init("ENTER AD UNIT ID");
        
        _banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerLeft, GADBannerSize.SMART_BANNER);
        // Keeps the freshly loaded banner from appearing before the first death.
        _banner.ShowOnLoad = false;
    }
    
    public void playerRespawned()
    {
        _banner.Hide();
        _banner.Refresh();
    }
    
    public void playerDied()
    {
        _banner.Show();
    }
    
    public void goingToMenu()
    {
        _banner.Hide();
    }
}
