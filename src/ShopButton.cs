/*
 * Shop item button. Start parses the price from the cost label. A press adds the item named by the
 * title label to PlayerItems, logs a purchase event, deducts pinecones and asks the ShopKeeper to
 * refresh every button. updateAffordability fades and disables the button when pinecones fall
 * short or the item is maxed, and restores it otherwise. Show and hide cover every child text mesh
 * and sprite.
 */
using UnityEngine;

public class ShopButton : BaseButton
{
	private tk2dSprite _backgroundSprite;
	/// <summary>
	/// The title text picks the item; only "Helmet", "Propeller" and "Tune Up" are recognised.
	/// </summary>
	public tk2dTextMesh _titleMesh;
	public tk2dTextMesh _costMesh;
	public GameObject _contents;
	
	private Vector3 _contentsUpPos;
	private Vector3 _contentsDownPos;
	
	private int _cost;
	
	private PlayerItems _playerItems;
	
	private PineconeCounter _pineconeCounter;
	
	private ShopKeeper _shopKeeper;
	
	private PatternManager _patternManager;
	
	protected override void Start()
	{
		base.Start();
		_playerItems = GameObject.Find("PlayerItems").GetComponent<PlayerItems>();
		// The cost label must hold a plain integer such as "25", or int.Parse throws in Start.
		_cost = int.Parse(_costMesh.text);
		_pineconeCounter = GameObject.Find("PineconeCounter").GetComponent<PineconeCounter>();
		_shopKeeper = transform.parent.GetComponent<ShopKeeper>();
		_patternManager = GameObject.Find("Manager").GetComponent<PatternManager>();
		
		_backgroundSprite = GetComponent<tk2dSprite>();
		
		// Pressed position is 9 right and 7.5 down, e.g. contents at (10,20,0) move to
		// (19,12.5,0).
		_contentsUpPos = _contents.transform.position;
		_contentsDownPos = _contentsUpPos;
		_contentsDownPos.x += 9f;
		_contentsDownPos.y -= 7.5f;
	}
	
	public override void showButton()
	{
		collider.enabled = true;
		
		tk2dTextMesh[] textMeshes = GetComponentsInChildren<tk2dTextMesh>();
		foreach (tk2dTextMesh textMesh in textMeshes)
		{
			textMesh.renderer.enabled = true;
		}
		
		tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
		foreach (tk2dSprite sprite in sprites)
		{
			sprite.renderer.enabled = true;
		}
		
		updateAffordability();
	}
	
	public override void hideButton()
	{
		collider.enabled = false;
		
		tk2dTextMesh[] textMeshes = GetComponentsInChildren<tk2dTextMesh>();
		foreach (tk2dTextMesh textMesh in textMeshes)
		{
			textMesh.renderer.enabled = false;
		}
		
		tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
		foreach (tk2dSprite sprite in sprites)
		{
			sprite.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Uses the background sprite and moves the whole contents group instead of the base class's
	/// single label.
	/// </summary>
	public override void onDown()
	{
		string name = _backgroundSprite.CurrentSprite.name;
		name = name.Replace("up", "down");
		_backgroundSprite.SetSprite(name);
		
		_contents.transform.position = _contentsDownPos;
	}
	
	public override void onUp()
	{
		string name = _backgroundSprite.CurrentSprite.name;
		name = name.Replace("down", "up");
		_backgroundSprite.SetSprite(name);
		
		_contents.transform.position = _contentsUpPos;
	}
	
	public override void pushedButton()
	{
		string analyticName = "StorePurchases:";
		analyticName = analyticName + _patternManager.currentSectionName() + ":";
		// An unrecognised title still charges the cost and logs an event ending in the section
		// name and ":".
		if (_titleMesh.text.Equals("Helmet"))
		{
			_playerItems.addCollisionSurvival();
			analyticName = analyticName + "CollisionSurvival";
		}
		else if (_titleMesh.text.Equals("Propeller") )
		{
			_playerItems.addTripSurvival();
			analyticName = analyticName + "TripSurvival";
		}
		else if (_titleMesh.text.Equals("Tune Up"))
		{
			_playerItems.addTuneUp();
			analyticName = analyticName + "TuneUp";
		}
		
		GA.API.Design.NewEvent(analyticName);

		// No pinecone check happens here; this relies on updateAffordability having disabled the
		// collider when the count is short.
		_pineconeCounter.reduceCountBy(_cost);
		
		// Refreshing all buttons re-checks affordability after the drop. E.g. 30 pinecones minus a
		// cost of 25 leaves 5, so items costing more than 5 become disabled.
		_shopKeeper.updateAllButtons();
	}
	
	public void updateAffordability()
	{
		bool max = false;
		if (_titleMesh.text.Equals("Helmet"))
		{
			max = _playerItems.hasMaxCollisionSurival();
		}
		else if (_titleMesh.text.Equals("Propeller"))
		{
			max = _playerItems.hasMaxTripSurival();
		}
		else if (_titleMesh.text.Equals("Tune Up"))
		{
			max = _playerItems.hasMaxTuneUps();
		}

		// Example: with a count of 10 and a cost of 15 the button is disabled; with a count of 20,
		// a cost of 15 and the item not maxed, it is enabled.
		if (_pineconeCounter.currentCount() < _cost || max)
		{
			collider.enabled = false;
			
			tk2dTextMesh[] textMeshes = GetComponentsInChildren<tk2dTextMesh>();
			foreach (tk2dTextMesh textMesh in textMeshes)
			{
				Color meshColor = textMesh.color;
				meshColor.a = 0.5f;
				textMesh.color = meshColor;
			}
			
			tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
			foreach (tk2dSprite sprite in sprites)
			{
				// Sprites whose names contain "genButton" keep full alpha; every other sprite is
				// faded to half alpha.
				if (!sprite.CurrentSprite.name.Contains("genButton"))
				{
					Color meshColor = sprite.color;
					meshColor.a = 0.5f;
					sprite.color = meshColor;
				}
			}
			
			_contents.transform.position = _contentsDownPos;
			
			// A disabled button is drawn in its pressed state, with the contents in the down
			// position.
			string name = _backgroundSprite.CurrentSprite.name.Replace("up", "down");
			_backgroundSprite.SetSprite(name);
		}
		else
		{
			collider.enabled = true;
			
			tk2dTextMesh[] textMeshes = GetComponentsInChildren<tk2dTextMesh>();
			foreach (tk2dTextMesh textMesh in textMeshes)
			{
				Color meshColor = textMesh.color;
				meshColor.a = 1f;
				textMesh.color = meshColor;
			}
			
			tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
			foreach (tk2dSprite sprite in sprites)
			{
				Color meshColor = sprite.color;
				meshColor.a = 1f;
				sprite.color = meshColor;
			}
			
			_contents.transform.position = _contentsUpPos;
			
			string name = _backgroundSprite.CurrentSprite.name.Replace("down", "up");
			_backgroundSprite.SetSprite(name);
		}
	}
}
