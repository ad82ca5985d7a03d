/*
 * Blends the ambient light and camera background between a default and a totem color by camera
 * height, and scales the totem snow emission with it. Start applies the totem look at once when
 * play starts in Totem Trials, or in the secret scene while the totem trials secret is active.
 * LateUpdate acts only while startFade is set. While restarting, it clears the snow, eases the
 * light back toward default each frame, ends the fade once it is close enough, and zeroes _wait so
 * the height blend resumes a few frames later.
 */
using UnityEngine;

public class AmbientLightManager : MonoBehaviour {
    Transform       _camTrans;

    public Color    defaultAmbient;
    public Color    totemAmbient;

    public float    topDarken;
    public float    bottomDarken;

    public bool     startFade = false;
    float           _whereAreYou;
    /// <summary>
    /// The height blend runs only above 2; after a restart sets it to 0, three non-restarting
    /// frames just count it up to 3 before blending resumes. Starting at 3 lets it blend at once.
    /// </summary>
    int             _wait = 3;

    public bool     restarting = false;
    float           _lightenSpd = 0.3f;

    public LayerMask totemFireMask;
    
    ParticleSystem  _totemSnow;
    float           _totemSnowMaxEmit;

	// Use this for initialization
	void Start () {
        _camTrans = GameObject.Find("tk2dCamera").transform;
        _totemSnow = GameObject.Find("Totem_Snow_Emitter").GetComponent<ParticleSystem>();
        // The inspector emission rate becomes the ceiling of the height-based emission lerp.
        _totemSnowMaxEmit = _totemSnow.emissionRate;

        bool sceneIsSecret = Application.loadedLevelName.Equals("SecretScene");
        bool isTotemTrials = SecretManager.inTotemTrialsSecret();
        bool isTotemTrialsSecret = sceneIsSecret && isTotemTrials;

        if (ScenePreferences.startedInTotemTrials() || isTotemTrialsSecret)
        {
            RenderSettings.ambientLight = totemAmbient;
            _camTrans.camera.backgroundColor = RenderSettings.ambientLight;
            _totemSnow.enableEmission = true;
        }
	}
	
	// Update is called once per frame
	void LateUpdate () {
        if (startFade)
        {
            if (!restarting)
            {
                if (_wait > 2)
                {
                    //if ( position > top of totem fire )
                    if (_camTrans.position.y > topDarken)
                    {
                        //light
                        RenderSettings.ambientLight = defaultAmbient;
                    }
                    //else if (position <= top of totem fire)
                    else if (_camTrans.position.y <= topDarken)
                    {
                        //if (position in between)
                        if (_camTrans.position.y > bottomDarken)
                        {
                            // Fraction of the way down from topDarken to bottomDarken: top 100,
                            // bottom 0 and camera at 25 give 0.75, a mostly totem-colored light
                            // and 75% of the maximum snow emission.
                            _whereAreYou = (topDarken - _camTrans.position.y) / 
                                            (topDarken - bottomDarken);

                            RenderSettings.ambientLight = Color.Lerp(defaultAmbient,
                                                                     totemAmbient,
                                                                     _whereAreYou);
                            _totemSnow.enableEmission = true;
                            _totemSnow.emissionRate = Mathf.Lerp(0, _totemSnowMaxEmit, _whereAreYou);
                        }
                        else //position < bottom of totem fire
                        {
                            RenderSettings.ambientLight = totemAmbient;
                        }
                    }
                }
                else
                {
                    _wait += 1;    
                }
            }
            else 
            {
                _totemSnow.enableEmission = false;
                _totemSnow.Clear();

                RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight,
                                                         defaultAmbient,
                                                         _lightenSpd);
                //if color is close enough to default, set definitively to default
                if (Mathf.Round(RenderSettings.ambientLight.r * 1000) == 
                    Mathf.Round(defaultAmbient.r * 1000))
                {
                    startFade = false;
                    RenderSettings.ambientLight = defaultAmbient;
                }

                _wait = 0;        
            }
            
            _camTrans.camera.backgroundColor = RenderSettings.ambientLight;
        }
	}
}
