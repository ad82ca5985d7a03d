/*
 * The base for hazards that the player's collision collider can hit; Yeti extends it. Each frame
 * its renderer is shown only from 150 below to 680 above the camera's y, and a hit tree stays
 * hidden. Once its collider top passes the player's, it moves to a z one past the player's ski z.
 * If the player is not invincible on contact, substrings of its object name pick the sound, the
 * outcome and the analytics event. A tree hit also swaps in a collision animation and shakes.
 */
using UnityEngine;
using System.Collections;

public class Obstacle : MonoBehaviour 
{
	protected Player _player;
	bool _behindPlayer;
	float _behindPlayerZ;
	tk2dSpriteDefinition _spriteDef;
	Transform _treeAnim;
	AudioPlayer _audioPlayer;
	Transform _camTrans;
	
	public virtual void Start ()
	{
		_camTrans = GameObject.Find("tk2dCamera").transform;
		_player = GameObject.Find("Player").GetComponent<Player>();	
		_behindPlayerZ = _player._skiZ + 1;
		_behindPlayer = false;
		_spriteDef = GetComponent<tk2dBaseSprite>().CurrentSprite;
		_audioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
	}
	
	/// <summary>
	/// Set from the name on every hit; once true, the visibility check no longer turns the renderer
	/// back on.
	/// </summary>
	bool hitTree;
	public virtual void Update ()
	{
		float distFromCamera = transform.position.y - _camTrans.position.y;
		if (distFromCamera > -150f && distFromCamera < 680f)
		{
			if (!hitTree)
				renderer.enabled = true;
		}
		else
		{
			renderer.enabled = false;
		}
		
		// While the player is invincible, a FalseRock is not moved behind the player.
		bool invincibleFalseRockCheck = _player._invincible && transform.name.Contains("FalseRock");
		
		if(!_behindPlayer)
		{
			if(this.collider.bounds.max.y > _player._collisionCollider.bounds.max.y && !invincibleFalseRockCheck)
			{
				_behindPlayer = true;
				// Both z values are truncated, so only the whole-number part of the gap is
				// applied.
				int diff = (int)_behindPlayerZ - (int)transform.position.z;
				transform.SetPosZ(transform.position.z + diff);
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.name.Equals("CollisionCollider") && !_player._invincible)
		{
			hitTree = transform.name.Contains("Evergreen");
			bool yeti = transform.name.Contains("Yeti");
			bool rock = transform.name.Contains("Rock");
			bool totem = transform.name.Contains("Totem");
	
			// Only the first matching name picks a sound, and a rock makes no sound while the
			// player is jumping.
			if(rock  && !_player._jumping)
			{
				_audioPlayer.hitRock();
			}
			
			else if (hitTree)
			{
				_audioPlayer.hitTree();
			}
			
			else if (yeti)
			{
				_audioPlayer.hitYeti();
			}
			
			else if (totem)
			{
				_audioPlayer.hitTotem();
			}
			
			// Example: "RubberRock" plays the rock sound and survives; a plain rock trips a
			// non-jumping player; a tree, yeti or totem kills.
			bool rubber = transform.name.Contains("Rubber");
			if(rubber)
			{
				StartCoroutine(_player.surviveCollision());
			}
			else if (hitTree || yeti || totem)
			{
				_player.collideKill();
			}
			else if(!_player._jumping)
			{
				_player.tripPlayer();
			}
			if(_player.isDead())
			{
				// The suffix follows the same priority; a death with no matching name sends
				// "KilledBy:" alone.
				string eventKey = "KilledBy:";
				if(rock)
				{
					eventKey += "Rock";
				}
				else if(hitTree)
				{
					eventKey += "Tree";
				}
				else if(yeti)
				{
					eventKey += "Yeti";
				}
				else if(totem)
				{
					eventKey += "Totem";
				}
				
				GA.API.Design.NewEvent(eventKey);
			}
			
			if (hitTree)
			{
				transform.renderer.enabled = false;
				SpawnShakeAnimation();
				StartCoroutine(shakeTree());
			}
		}
	}
	
	IEnumerator shakeTree ()
	{
		float oneShakeTime = .03f;
		var moveRight = iTween.Hash("x", 3f, "time", oneShakeTime, "easetype", "easeInOutSine");
		var moveLeft = iTween.Hash("x", -3f, "time", oneShakeTime, "easetype", "easeInOutSine");
		
		float totalShakeTime = .3f;
		float backAndForthShakeTime = oneShakeTime * 2;
		// The total time divided by one right-and-left pair, truncated to an int; each pair moves
		// +3 then -3 in x.
		int numShakes = (int)(totalShakeTime / backAndForthShakeTime);
		
		for (int i=0; i<numShakes; i++)
		{
			iTween.MoveBy(gameObject, moveRight);
			yield return new WaitForSeconds(oneShakeTime);
			iTween.MoveBy(gameObject, moveLeft);
			yield return new WaitForSeconds(oneShakeTime);
		}
	}
	
	void SpawnShakeAnimation ()
	{
		// Only these five sprite names have an animation; any other leaves _treeAnim unset and
		// skips the rest.
		if (_spriteDef.name == "Tree_Lg/1")
		{
			_treeAnim = (Transform)Instantiate(Resources.Load("TreeColAnimPrefabs/Tree_Lg1_ColAnim", typeof(Transform)), transform.position, Quaternion.identity);
		}
		else if (_spriteDef.name == "Tree_Lg/2")
		{
			_treeAnim = (Transform)Instantiate(Resources.Load("TreeColAnimPrefabs/Tree_Lg2_ColAnim", typeof(Transform)), transform.position, Quaternion.identity);
		}
		else if (_spriteDef.name == "Tree_Sm/1")
		{
			_treeAnim = (Transform)Instantiate(Resources.Load("TreeColAnimPrefabs/Tree_Sm1_ColAnim", typeof(Transform)), transform.position, Quaternion.identity);
		}
		else if (_spriteDef.name == "Tree_Sm/2")
		{
			_treeAnim = (Transform)Instantiate(Resources.Load("TreeColAnimPrefabs/Tree_Sm2_ColAnim", typeof(Transform)), transform.position, Quaternion.identity);
		}
		else if (_spriteDef.name == "Tree_Sm/3")
		{
			_treeAnim = (Transform)Instantiate(Resources.Load("TreeColAnimPrefabs/Tree_Sm3_ColAnim", typeof(Transform)), transform.position, Quaternion.identity);
		}
		if (_treeAnim)
		{
			_treeAnim.parent = transform;
			if (transform.root.name.Contains("Totem"))
			{
				GameObject.Find("snowSystem").GetComponent<ParticleSystem>().renderer.material = (Material)Resources.Load("SnowTotemParticle");
			}
			// Unparents the animation's first child so it no longer moves with the tree.
			_treeAnim.GetChild(0).parent = null;
		}
	}
}
