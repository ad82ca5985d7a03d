/*
 * Loads phrases from the "Encouragement" XML resource at Start and hands out a random one on
 * request.
 */
using System.Collections;
using UnityEngine;

public class EncouragementManager : MonoBehaviour {
	private ArrayList _phrases;
	
	void Start () {
		parseEncouragements();
	}
	
	private void parseEncouragements() {
		TextAsset xmlFile = (TextAsset)Resources.Load("Encouragement", typeof(TextAsset));
		XMLNode xmlNode = XMLParser.Parse(xmlFile.text);

		XMLNodeList encouragementNodeList = xmlNode.GetNodeList("root>0>encouragement");
		_phrases = new ArrayList();
		
		foreach(XMLNode node in encouragementNodeList) {
			// Each encouragement node's text is trimmed of surrounding whitespace before being
			// stored.
			string txt = node.GetValue("_text").Trim();
			_phrases.Add(txt);
		}
	}
	
	public string randomEncouragement() {
		// The upper bound is exclusive, so any stored phrase can be picked; at least one phrase
		// must have been loaded.
		int index = Random.Range(0,_phrases.Count);
		string phrase = _phrases[index].ToString();
		return phrase;
	}
}
