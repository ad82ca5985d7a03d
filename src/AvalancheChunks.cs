/*
 * Animates avalanche pieces in one of two roles, chosen by avParent. A child chunk eases its local
 * position toward a random point within 4 units of where it started, and 40% of chunks also pulse
 * their scale. A parent does this only while the camera is not panning. It hides its renderers,
 * particle emission and the other chunk scripts under it once it is more than 600 units vertically
 * from the camera, and shows them again within that distance.
 */
using UnityEngine;

public class AvalancheChunks : MonoBehaviour
{
	private float _shakeAmt = 4;
	private float _ease = 15;
	
	private Vector3 _originalPos;
	private Vector3 _goingToPos;
	public bool avParent;
	public float parentSpd;
	
	private float _scaleAmt = 0.1f;
	private float _scaleSpd = 4;
	
	private bool _scaleIt;
	private float _radians;
	
	private Renderer[] _rens;
	private ParticleSystem[] _parts;
	private AvalancheChunks[] _chunks;
	private Transform _cam;
	private SlalomCam _slalomCam;
	public bool _started;
	private float _cullDistance = 600;
	private float _avDist;

	void Start ()
	{
		gameObject.layer = 8;
		_originalPos = transform.localPosition;
		_goingToPos = _originalPos;
		
		// Values run 0 to 99, so 40 of the 100 outcomes turn scaling on.
		int roll = Random.Range(0,100);
		if (roll < 40)
		{
			_scaleIt = true;
		}
		_radians = Random.Range(0f,360f) * Mathf.Deg2Rad;
		
		if (avParent)
		{
			_cam = GameObject.Find("tk2dCamera").transform;
			_rens = GetComponentsInChildren<Renderer>();
			_parts = GetComponentsInChildren<ParticleSystem>();
			_chunks = GetComponentsInChildren<AvalancheChunks>();
			_slalomCam = _cam.GetComponent<SlalomCam>();
		}
	}

	void Update ()
	{
		if (!avParent)
		{
			Vector3 moveToPos = _goingToPos - transform.localPosition;
			// A new jitter target is picked once the chunk is within 0.1 units (squared distance
			// 0.01) of the current one.
			if (moveToPos.sqrMagnitude > 0.01f)
			{
				transform.localPosition += moveToPos * _ease * Time.deltaTime;
			}
			else
			{
				_goingToPos = _originalPos + new Vector3(Random.Range(-_shakeAmt,_shakeAmt),Random.Range(-_shakeAmt,_shakeAmt),0f);
			}
		}
		else if (!_slalomCam._panning)
		{
			_started = true;
			_avDist = _cam.position.y - transform.position.y;
			// The first renderer's enabled flag stands for the culled state of the whole group.
			if (Mathf.Abs(_avDist) > _cullDistance && _rens[0].enabled)
			{
				CullAvalanche(true);
			}
			else if (Mathf.Abs(_avDist) < _cullDistance && !_rens[0].enabled)
			{
				// Showing again needs a name containing "center", or "right" with camera currentX
				// above 0, or "left" with currentX below 0.
				if (transform.name.Contains("center") || (_slalomCam.currentX > 0 && transform.name.Contains("right")) || (_slalomCam.currentX < 0 && transform.name.Contains("left")))
				{
					CullAvalanche(false);
				}
			}
		}
		
		if (_scaleIt && !avParent)
		{
			_radians += (Time.deltaTime * _scaleSpd);
			// Since sin runs from -1 to 1, the scale swings between 1 and 1.2.
			transform.localScale = Vector3.one * (1 + (_scaleAmt * (1 + Mathf.Sin(_radians))));
		}
	}

	void CullAvalanche (bool trueFalse)
	{
		foreach (Renderer r in _rens)
		{
			r.enabled = !trueFalse;
		}
		foreach (ParticleSystem part in _parts)
		{
			part.enableEmission = !trueFalse;
		}
		foreach (AvalancheChunks ch in _chunks)
		{
			// The parent is skipped so its own Update keeps running and can show the group again.
			if (ch != this)
			{
				ch.enabled = !trueFalse;
			}
		}
	}
}
