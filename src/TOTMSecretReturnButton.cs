using UnityEngine;

public class TOTMSecretReturnButton : BaseButton
{
	public override void pushedButton ()
	{
        //Hide this button and the retry button
        hideButton();
        TOTMSecretRetryButton retry = GameObject.Find("TimeTrialRetryButton").GetComponent<TOTMSecretRetryButton>();
        retry.hideButton();
        
        // Unpause the player
        GameObject player = GameObject.Find("Player");
        player.GetComponent<Player>().unpause();

        //Hide the end speech bubble
        GameObject trickSpeechMesh = GameObject.Find("EndSpeechTextMesh");
        trickSpeechMesh.renderer.enabled = false;
        trickSpeechMesh.GetComponent<tk2dTextMesh>().text = "";
        trickSpeechMesh.GetComponentInChildren<tk2dSlicedSprite>().renderer.enabled = false;
	}
}
