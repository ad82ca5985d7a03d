using System;
using UnityEngine;

public class SectionPineconeAnalytic : BaseMarker
{
	public string sectionName;

	private PineconeCounter _pineconeCounter;
	
	protected override void performMarkerAction()
	{
		bool forest = sectionName.Equals("Forest") && ScenePreferences.startedInForest();
		bool yeti = sectionName.Equals("YetiValley") && ScenePreferences.startedInYetiValley();
		bool totm = sectionName.Equals("TotemTrials") && ScenePreferences.startedInTotemTrials();
		
		bool startedInSection = forest || yeti || totm;
		
		// we only fire this analytic if the player has started a new section.
		// this allows us to differentiate new sections pineones rewards from continuing
		// in prior sections
		if (!startedInSection)
		{
			_pineconeCounter = GameObject.Find("PineconeCounter").GetComponent<PineconeCounter>();

			string id = "SectionStartPineconeCounts:" + sectionName;
			GA.API.Design.NewEvent(id, _pineconeCounter.currentCount());
		}
	}
}
