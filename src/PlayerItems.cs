/*
 * Tracks the player's three gear types and lays out the visible ones. Trip and collision gear each
 * take a HUD slot when their count goes from 0 to 1 and give it up at 0. _occupiedSlots keeps
 * occupied slots in the order they arrived and maps that order onto the three slot transforms.
 * Tune-ups have no slot; they refresh the player's speed and change the skis sprite instead.
 * _numItemsUsed counts every use.
 */
using UnityEngine;
using System.Collections;

public class PlayerItems : MonoBehaviour 
{
	/// <summary>
	/// These caps are reported only by the hasMax methods; the add methods do not check them.
	/// </summary>
	const int MAX_TRIP_SURVIVAL = 3;	
	const int MAX_COLLISION_SURVIVAL = 3;
	const int MAX_TUNE_UPS = 3;
	
	private Player _player;

	public Transform slotPosition1;
	public Transform slotPosition2;
	public Transform slotPosition3;
	public GearSlot _tripGearSlot;
	public GearSlot _collisionGearSlot;
	public GearSlot _tuneUpGearSlot;
	public int _numItemsUsed;
	private ArrayList _occupiedSlots;
	
	void Start()
	{
		_player = GameObject.Find("Player").GetComponent<Player>();
		_occupiedSlots = new ArrayList();
	}
	
	public void reset()
	{
		_occupiedSlots = new ArrayList();
		_numItemsUsed = 0;
		_tripGearSlot.reset();
		_collisionGearSlot.reset();
		_tuneUpGearSlot.reset();
		_player.refreshSpeed();
		_player._skiisSprite.SetSprite("Skiis");
	}
	
	public void addTripSurvival()
	{
		_tripGearSlot.increaseCount();
		if(_tripGearSlot.count() == 1)
		{
			_occupiedSlots.Add(_tripGearSlot);
			
			// The slot is added to _occupiedSlots first, so nextSlotPosition sees the new count.
			// For example, collision gear added while trip gear is held gives a count of 2 and
			// takes slot 2.
			Vector3 newPosition = nextSlotPosition();
			_tripGearSlot.transform.position = newPosition;
			_tripGearSlot.updateVisibility();
		}
	}
	
	public bool hasTripSurvival()
	{	
		return _tripGearSlot.count() > 0;
	}
	
	public void useTripSurvival()
	{
		_numItemsUsed++;
		_tripGearSlot.decreaseCount();
		if(_tripGearSlot.count() == 0)
		{
			// Removing an entry lets updateSlotPositions shift later slots up. For example, if
			// trip gear in slot 1 runs out, collision gear moves from slot 2 to slot 1.
			_occupiedSlots.Remove(_tripGearSlot);
			_tripGearSlot.updateVisibility();
			updateSlotPositions();
		}
	}
	
	public bool hasMaxTripSurival()
	{
		bool maxTS = false;
		if(_tripGearSlot.count() >= MAX_TRIP_SURVIVAL)
			maxTS = true;
		
		return maxTS;
	}

	public void addCollisionSurvival()
	{
		_collisionGearSlot.increaseCount();
		if(_collisionGearSlot.count() == 1)
		{
			_occupiedSlots.Add(_collisionGearSlot);
			Vector3 newPosition = nextSlotPosition();
			_collisionGearSlot.transform.position = newPosition;
			_collisionGearSlot.updateVisibility();
		}
	}
	
	public bool hasCollisionSurvival()
	{
		return _collisionGearSlot.count() > 0;
	}
	
	public void useCollisionSurvival()
	{
		_numItemsUsed++;
		_collisionGearSlot.decreaseCount();
		if(_collisionGearSlot.count() == 0)
		{
			_occupiedSlots.Remove(_collisionGearSlot);
			_collisionGearSlot.updateVisibility();
			updateSlotPositions();
		}
	}
	
	public bool hasMaxCollisionSurival()
	{
		bool maxCS = false;
		if(_collisionGearSlot.count() >= MAX_COLLISION_SURVIVAL)
			maxCS = true;
		
		return maxCS;
	}

	public void addTuneUp()
	{
		_tuneUpGearSlot.increaseCount();
		_player.refreshSpeed();
		if(_tuneUpGearSlot.count() > 0)
		{
			// Sprite frames are zero-based: one tune-up gives Skiis_Tuneups/0, and three give
			// Skiis_Tuneups/2.
			string tuneupSpriteName = "Skiis_Tuneups/" + (_tuneUpGearSlot.count() - 1).ToString();	
			_player._skiisSprite.SetSprite(tuneupSpriteName);
		}
	}
	
	public int numTuneUps()
	{
		return _tuneUpGearSlot.count();
	}
	
	public bool hasMaxTuneUps()
	{
		bool maxTU = false;
		if(_tuneUpGearSlot.count() >= MAX_TUNE_UPS)
			maxTU = true;
		
		return maxTU;
	}
	
	private Vector3 nextSlotPosition()
	{
		// A count outside 1 to 3 leaves the position at the origin.
		Vector3 position = new Vector3(0.0f, 0.0f, 0.0f);
		int numOccupied = _occupiedSlots.Count;
		// first slot
		if(numOccupied == 1)
		{
			position = slotPosition1.transform.position;
		}
		// second and third slot
		else if(numOccupied == 2)
		{
			position = slotPosition2.transform.position;
		}
		else if(numOccupied == 3)
		{
			position = slotPosition3.transform.position;
		}
		
		return position;
	}
	
	private void updateSlotPositions()
	{
		int slotCounter = 0;
		foreach(GearSlot slot in _occupiedSlots)
		{
			Vector3 newPos = Vector3.zero;
			if(slotCounter == 0)
			{
				newPos = slotPosition1.transform.position;
			}
			if(slotCounter == 1)
			{
				newPos = slotPosition2.transform.position;
			}
			if(slotCounter == 2)
			{
				newPos = slotPosition3.transform.position;
			}
			Vector3 currentPos = slot.transform.position;
			// Only a change in y triggers a move, so slot transforms that share a y are treated as
			// the same place.
			if(currentPos.y != newPos.y)
			{
				slot.transform.position = newPos;
			}
			slotCounter++;
		}
	}
}
