/*
 * Opens an Android share intent for a tweet. When the encouragement mesh is visible, the tweet is
 * its text plus the hashtag; otherwise it is a record message with the distance meter's printed
 * distance in feet.
 */
using UnityEngine;

public class TwitterButton : BaseButton
{
	public override void pushedButton ()
	{
        string tweetText = string.Empty;
        tk2dTextMesh encourage = GameObject.Find("EncouragementMesh")
            .GetComponent<tk2dTextMesh>();
        if (encourage.renderer.enabled)
        {
            tweetText = encourage.text + " #dudeski";
        }
        else
        {
            int printDist = GameObject.Find("DistanceMeter")
                .GetComponent<DistanceMeter>()._printDistance;
            tweetText =("Just set a new record shredding in #dudeski! "
                + printDist + "ft!");
        }

        AndroidSocialGate.StartShareIntent("Hello Share Intent", 
                                           tweetText,
                                           "twi");     
	}
}
