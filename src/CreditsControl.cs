#if !UNITY_IOS
#endif
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CharController;
using FileHandler;

public class CreditsControl : MonoBehaviour {

	public GameObject creditScroll;

	public GameObject fadeInOutTexture;

	public GameObject audioSource;

	private CreditScroller _scroller;

	private Image _fadeTexture;

	private StageControl.StageDataControl _stageData = new StageControl.StageDataControl();


	private AudioSource _audio;


	private StageControl.cacheData _cache;
	public float mainMenuDelay = 3.0f;

	public float fadeSeconds = 3.0f;

	// Use this for initialization
	void Start () {

		GameObject music =  GameObject.Find("music");
		_cache = new StageControl.cacheData();
		_cache = _cache.Load<StageControl.cacheData>();

		_stageData.SetFilePath(FileHandler.SaveFilePath.StageDataPath);
		_stageData = _stageData.Load<StageControl.StageDataControl>(_cache.stageDataFile, false);

		_stageData.initData();


		if(music != null)
		{
			_audio = music.GetComponent<AudioSource>();
		}
		if (creditScroll != null) {
			_scroller = creditScroll.GetComponent<CreditScroller>();
			_scroller.initialDelay = _stageData.moveOnStartSecs;
		}

		if( _scroller )
		{
			_scroller.onScrollEnd += _scroller_onScrollEnd;
		}

		if (fadeInOutTexture) {
			_fadeTexture = fadeInOutTexture.GetComponent<Image> ();
			_fadeTexture.color = new Color (_fadeTexture.color.r, _fadeTexture.color.g, _fadeTexture.color.b, 0.0f);
		}

		if( _audio == null && audioSource)
		{
			_audio = audioSource.GetComponent<AudioSource>();
			_audio.Play();
		}
	}
		
	void _scroller_onScrollEnd ()
	{

		StartCoroutine (backToMainMenu ());
	}

	#region back to main menu launch seqence
	IEnumerator backToMainMenu()
	{
		yield return new WaitForSeconds (mainMenuDelay);


		Coroutine _fading = StartCoroutine (fadeOutToScene ());
		yield return _fading;
		yield return new WaitForSeconds (0.75f);

		if (_audio) {
			Destroy (_audio.gameObject);
		}

		SceneManager.LoadScene ("MainMenu2");



	}

	IEnumerator fadeOutToScene(){
		float t = 0;
		Color fromFadeColor = new Color (_fadeTexture.color.r, _fadeTexture.color.g, _fadeTexture.color.b, 0.0f);
		Color toFadeColor = new Color (_fadeTexture.color.r, _fadeTexture.color.g, _fadeTexture.color.b, 1.0f);
		while (t < 1f) {
			_fadeTexture.color = Color.Lerp (fromFadeColor, toFadeColor, t);
			if (_audio) _audio.volume = Mathf.Lerp (1,0,t);
			t += Time.deltaTime / fadeSeconds;
			if (t >= 1f) {
				_fadeTexture.color = new Color (_fadeTexture.color.r, _fadeTexture.color.g, _fadeTexture.color.b, 1.0f);
				if (_audio) _audio.volume = 0f;
			}
			yield return null;
		}
	}
	#endregion
}
