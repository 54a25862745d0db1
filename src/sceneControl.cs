/*
 * Runs the main stage scene. Start caches the player and its HP and SP bar components, sets the
 * time scale and finds or creates a looping music source. It then picks a control mode by
 * platform, loads items and creates a pool manager. OnGUI copies the player's HP and SP into the
 * bars on every GUI pass and toggles pause through Time.timeScale, so it depends on the references
 * Start stores.
 */
using UnityEngine;
using System.Collections;
using CharController;
using System.Collections.Generic;
using StageControl;
using DebugScene;

public class sceneControl : mainStageControl 
{
	//audio
	public AudioClip backgroundMusic;
	public AudioClip bossMusic;
	public GameObject music;
	public AudioSource musicSource;
	
	public float fadeOutAudioTime = 2f;
	enum Fade {In, Out};
	public float musicVolume = 0.8f;

	public player p1Control;



    private energyBarInfo _p1HP,_p1SP;



    /// <summary>
    /// Static, so the last seen HP value is shared by all instances. Start seeds it with the
    /// current HP so the first OnGUI pass does not reset the damage timer.
    /// </summary>
    public static float compareHP;

    public float pauseDelay = .5f;
    private bool _pauseDown;
    private float _pauseDelay;

    public override void Start()
    {
      // preload & init.
      p1Control = GameObject.FindObjectOfType<player>();
      _p1HP = p1Control.healthBar.GetComponent<energyBarInfo>();
      _p1SP = p1Control.spBar.GetComponent<energyBarInfo>();

      compareHP = p1Control.characterData.hp;

      p1Control.GetComponent<initData>().initAttackData();

      StartCoroutine(moveOnStart());

      Time.timeScale = gameSpeed;

      /// audio
      music = GameObject.Find("music");
      // An existing object named music is reused, so a second music source is not added alongside
      // it.
      if (music == null)
      {
        music = new GameObject();
        music.name = "music";
        music.AddComponent<AudioSource>();
        music.GetComponent<AudioSource>().loop = true;
      }
      musicSource = music.GetComponent<AudioSource>();
      musicSource.changeMainMusic(backgroundMusic);

      playerController tmpPc = GameObject.Find("playerController").GetComponent<playerController>();
      // iPhone builds use the on-screen virtual joystick; every other platform uses a physical
      // joystick.
      switch (Application.platform)
      {
        case RuntimePlatform.IPhonePlayer:
          {
            tmpPc.joystickMode = false;
            tmpPc.controlMode = playerController.ControlMode.virtualJoystick;
            break;
          }

        default:
          {
            tmpPc.joystickMode = true;
            tmpPc.controlMode = playerController.ControlMode.joystick;
            break;
          }
      }



      // Load item.
      loadItemList();

      GameObject poolManager = new GameObject();
      poolManager.AddComponent<PoolManager>();
      poolManager.name = "PoolManager";
    }



    void Awake()
    {

    }
	
	// Update is called once per frame
	void Update () 
	{
		
	}




    void OnGUI()
    {
      // The damage timer is reset only on passes where HP differs from the value recorded on the
      // previous pass, before compareHP is updated below.
      if (compareHP != p1Control.characterData.hp)
      {
        _p1HP.resetDmgTimer();
      }

      _p1HP.maxPoint = p1Control.characterData.maxHp;
      _p1HP.point = p1Control.characterData.hp;
      _p1SP.maxPoint = p1Control.characterData.maxSp;
      _p1SP.point = p1Control.characterData.sp;
      compareHP = p1Control.characterData.hp;

      // Real time drives the 0.5 second debounce because it keeps advancing while timeScale is 0.
      // Without it, a held pause input would flip the pause state on every GUI pass.
      if (playersController.Count > 0 && playersController[0].uistart && (Time.realtimeSinceStartup - _pauseDelay > .5f))
      {
        if (Time.timeScale == 0)
        {
          Time.timeScale = gameSpeed;
          _pauseDelay = Time.realtimeSinceStartup;
        }
        else
        {
          Time.timeScale = 0f;
          _pauseDelay = Time.realtimeSinceStartup;
        }
      }
    }

    /// <summary>
    /// For the object tagged player, the character data is replaced with a fresh CharacterControl
    /// before CreateData and applyData run on it.
    /// </summary>
    void PlayerAfterStart(GameObject obj)
    {

      if (obj.tag == "player")
      {
        Debug.Log("Load player data.");
        p1Control.characterData = new CharacterControl();
        p1Control.CreateData();
        p1Control.applyData();
      }
    }

    public void setGodMode()
    {
      // Loads first so the save written afterwards keeps every other field and changes only the
      // two maximums.
      p1Control.LoadJSON();
      p1Control.characterData.maxHp = 5000;
      p1Control.characterData.maxSp = 5000;
      p1Control.SaveJSON();
     
    }



    IEnumerator FadeAudio(float timer, Fade fadeType)
    {
      // Fading out goes from the current volume to 0; fading in goes from 0 up to the volume the
      // source had when the coroutine began.
      float start = fadeType == Fade.In ? 0 : musicSource.volume;
      float end = fadeType == Fade.In ? musicSource.volume : 0;
      float i = 0.0f;
      float step = 1.0f / timer;


      while (i <= 1.0f)
      {
        // With the default timer of 2, step is 0.5, so i reaches 1 after about 2 seconds of scaled
        // time. Mathf.Lerp clamps the final overshoot past 1.
        i += step * Time.deltaTime;
        musicSource.volume = Mathf.Lerp(start, end, i);
        yield return new WaitForSeconds(step * Time.deltaTime);
      }
    }

    IEnumerator moveOnStart()
    {
      yield return new WaitForSeconds(.5f);
    }

    public void changeMusic()
    {
      StartCoroutine(FadeAudio(fadeOutAudioTime, Fade.Out));
    }
}
