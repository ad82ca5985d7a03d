// Level content the tests place, as a pattern prefab would hold it.
using UnityEngine;

public static class Content
{
	// A shop item under its ShopKeeper: a button whose title names the item.
	public static ShopButton shopButton(Transform keeper, float x, string title, int cost)
	{
		ShopButton b = Scenes.button<ShopButton>(title, keeper, x, 60, title, false);
		b._titleMesh = b.GetComponentInChildren<tk2dTextMesh>();
		b._costMesh = Scenes.text("Cost", b.transform, 0, -10, cost.ToString());
		b._contents = Scenes.sprite("Contents", b.transform, 0, 5, title).gameObject;
		b._costMesh.renderer.enabled = b._contents.renderer.enabled = false;
		return b;
	}

	// An unlock NPC for the Forest: its proposal speech lies across the slope, the other speeches and the buttons wait.
	public static UnlockerNPC unlocker(float x, float y)
	{
		Transform hud = GameObject.Find("tk2dCamera").transform;
		GameObject go = Scenes.make("UnlockerNPC", null, x, y);
		UnlockerNPC npc = go.AddComponent<UnlockerNPC>();
		npc._sectionName = "Forest";
		GameObject proposal = Scenes.make("Proposal", go.transform, 0, 0);
		Scenes.box(proposal, 320, 20, true);
		npc._proposal = Scenes.speech<UnlockerSpeechCollider>("Proposal", proposal, hud, "UnlockerProposal");
		npc._proposal._npc = npc;
		npc._nextTime = Scenes.speech<SpeechCollider>("NextTime", Scenes.make("NextTime", go.transform, 0, 0), hud, "UnlockerNextTime");
		npc._thanks = Scenes.speech<SpeechCollider>("Thanks", Scenes.make("Thanks", go.transform, 0, 0), hud, "UnlockerThanks");
		npc._completed = Scenes.speech<SpeechCollider>("Completed", Scenes.make("Completed", go.transform, 0, 0), hud, "UnlockerCompleted");
		npc._donateButton = Scenes.button<DonateButton>("DonateButton", go.transform, -60, 60, "Donate", false);
		npc._dontDonateButton = Scenes.button<DontDonateButton>("DontDonateButton", go.transform, 60, 60, "No", false);
		return npc;
	}

	// A pattern prefab registered at its path, with a trigger line of T across its middle.
	public static void pathPattern<T>(string path) where T : Component
	{
		GameObject p = Scenes.make(path.Substring(path.LastIndexOf('/') + 1), null, 0, 0);
		Scenes.box(Scenes.make("PathCollider", p.transform, 0, -400), 2000, 20, true).gameObject.AddComponent<T>();
		Host.RegisterPrefab(path, p);
	}
}
