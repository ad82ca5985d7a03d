/*
 * Wipes saved progress: quests, player state, donation counts, section unlocks, secrets and crown.
 * It then refreshes the menu objects that display this state.
 */
using UnityEngine;

public class LockButton : BaseButton
{	
	public override void pushedButton()
	{
		QuestManager.clearAllCompletedQuestState();
		PlayerState.clearAllState();
		
		PlayerPrefs.SetInt(CostConsts.FOREST_NUM_DONATED_KEY, 0);
		PlayerPrefs.SetInt(CostConsts.YETI_VALLEY_NUM_DONATED_KEY, 0);
		PlayerPrefs.SetInt(CostConsts.TOTEM_TRIALS_NUM_DONATED_KEY, 0);
		
		ScenePreferences.lockForest();
		ScenePreferences.lockYetiValley();
		ScenePreferences.lockTotemTrials();
		
		SecretManager.setCompletedForestSecret(false);
		SecretManager.setCompletedTopOfTheMountainSecret(false);
		SecretManager.setCompletedYetiValleySecret(false);
		SecretManager.setCompletedTotemTrialsSecret(false);
		
		// Needs an object named "Manager" with a SkiMenuManager in the scene, or this line throws.
		SkiMenuManager skiMenuManager = GameObject.Find("Manager").GetComponent<SkiMenuManager>();
		skiMenuManager.resetSecretState();
		
		PlayerCrown.SetCrownState(0);

		// Each level selection collider re-reads the cleared prefs, so its lock display matches
		// the reset.
		LevelSelectionCollider[] lvlSelectionColliders =
			FindObjectsOfType(typeof(LevelSelectionCollider)) as LevelSelectionCollider[];
		
		foreach (LevelSelectionCollider collider in lvlSelectionColliders)
		{
			collider.updateState();
		}
		
		tk2dTextMesh distanceMesh = GameObject.Find("RecordMesh").GetComponent<tk2dTextMesh>();
		// The record label is rebuilt from the cleared state, with "ft." appended.
		distanceMesh.text = PlayerState.recordDistance().ToString() + "ft.";
	}
}
