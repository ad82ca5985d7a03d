/*
 * Sets up the ski menu scene. Players who have not finished the tutorial are sent to WelcomeScene.
 * Everyone else gets a fixed camera, a slowed player, a fade-in and the record distance text. In
 * both cases resetSecretState then shows or hides each secret reward from the completion flags
 * that SecretManager keeps.
 */
using UnityEngine;

public class SkiMenuManager : MonoBehaviour {

	private Player _player;
	private SlalomCam _slalomCam;
	private SpriteAlphaFader _levelFader;

	/// <summary>
	/// Assigned in the Inspector; resetSecretState reads all four, so none may be left empty.
	/// </summary>
	public SecretReward _forestSecretReward;
	public SecretReward _TOTMSecretReward;
	public SecretReward _yetiValleySecretReward;
	public SecretReward _totemTrialsSecretReward;

	void Start() {
		Application.targetFrameRate = 60;
		LeaderboardManager.authenticate();
		if (!PlayerState.hasFinishedTutorial()) {
			Application.LoadLevel("WelcomeScene");
		} else {
			_player = GameObject.Find("Player").GetComponent<Player>();
			_slalomCam = GameObject.Find("tk2dCamera").GetComponent<SlalomCam>();
			_slalomCam._followingPlayer = false;
			// Half section speed for the menu slope.
			_player.setSectionSpeedPercent(0.5f);
			_levelFader = GameObject.Find("LevelFadeSprite").GetComponent<SpriteAlphaFader>();
			_levelFader.fadeAlpha(0.0f, 1.0f);
			var distanceMesh = GameObject.Find("RecordMesh").GetComponent<tk2dTextMesh>();
			distanceMesh.text = PlayerState.recordDistance().ToString() + "ft.";
		}
		resetSecretState();
	}

	public void resetSecretState() {
		if (SecretManager.hasCompletedForestSecret()) {
			_forestSecretReward.renderer.enabled = true;
			_forestSecretReward.collider.enabled = true;
		} else {
			_forestSecretReward.renderer.enabled = false;
			_forestSecretReward.collider.enabled = false;
		}
		if (SecretManager.hasCompletedTopOfTheMountainSecret()) {
			_TOTMSecretReward.renderer.enabled = true;
			_TOTMSecretReward.collider.enabled = true;
			// The top-of-the-mountain reward also has a child collider that is toggled with it.
			_TOTMSecretReward.transform.GetChild(0).collider.enabled = true;
		} else {
			_TOTMSecretReward.renderer.enabled = false;
			_TOTMSecretReward.collider.enabled = false;
			_TOTMSecretReward.transform.GetChild(0).collider.enabled = false;
		}
		if (SecretManager.hasCompletedYetiValleySecret()) {
			_yetiValleySecretReward.renderer.enabled = true;
			_yetiValleySecretReward.collider.enabled = true;
		} else {
			_yetiValleySecretReward.renderer.enabled = false;
			_yetiValleySecretReward.collider.enabled = false;
		}
		if (SecretManager.hasCompletedTotemTrialsSecret()) {
			// The Totem Trials reward is toggled by deactivating its whole object instead of its
			// renderer and collider.
			_totemTrialsSecretReward.gameObject.SetActive(true);
		} else {
			_totemTrialsSecretReward.gameObject.SetActive(false);
		}
	}

}
