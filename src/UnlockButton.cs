using UnityEngine;

public class UnlockButton : BaseButton
{
	public override void pushedButton ()
	{
        ScenePreferences.unlockForest();
        ScenePreferences.unlockYetiValley();
        ScenePreferences.unlockTotemTrials();
            
        SecretManager.setCompletedForestSecret(true);
        SecretManager.setCompletedTopOfTheMountainSecret(true);
        SecretManager.setCompletedYetiValleySecret(true);
        SecretManager.setCompletedTotemTrialsSecret(true);
        
        //Whatever menuManager is in the scene, reset its secret state
        //in order to actually unlock the worlds for the duration of 
        //this game instance
        GameObject menuManager = GameObject.Find("Manager");
        menuManager.GetComponent<SkiMenuManager>().resetSecretState();
        
        PlayerCrown.SetCrownState(1);

        //Force any level selection objects to display correctly
        LevelSelectionCollider[] sceneObjs = (LevelSelectionCollider[])
            UnityEngine.Object.FindObjectsOfType(typeof(LevelSelectionCollider));

        foreach (LevelSelectionCollider col in sceneObjs)
        {
            col.updateState();
        }
    }
}
