// Shared steps for the tests: a fresh engine, a scene loaded as the start loads it, input and frames.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Run
{
	// Resets the engine and the game's run-wide statics, then loads the scene.
	public static void scene(string name, bool tutorialDone = true)
	{
		Host.Reset();
		Host.sceneLoader = Scenes.build;
		ScenePreferences.currentSection = ScenePreferences.BEGINNING;
		SecretManager.currentSecret = SecretManager.TOP_OF_THE_MOUNTAIN_SECRET;
		PauseButton._paused = false;
		IronmanManager.stopIronmanRun();
		if (tutorialDone)
			PlayerState.finishTutorial();
		Host.LoadScene(name);
	}

	public static void frames(int count, params KeyCode[] held)
	{
		Host.SetInput(held);
		Host.Frames(count);
	}

	public static void seconds(float s, params KeyCode[] held)
	{
		frames((int)(s * 60), held);
	}

	// A tap at a screen point: pressed for a frame, then released.
	public static void click(float x, float y)
	{
		Host.SetInput(new Vector3(x, y, 0), KeyCode.Mouse0);
		Host.Frame();
		Host.SetInput(new Vector3(x, y, 0));
		Host.Frame();
	}

	// A tap on an object in the world: the screen point is its position from the camera's.
	public static void tapOn(Component c)
	{
		Vector3 at = c.transform.position - Camera.main.transform.position;
		click(at.x, at.y);
	}

	public static T find<T>(string name) where T : class
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static Player player { get { return find<Player>("Player"); } }
}
