/*
 * Plays one story scene between stages and then loads the next scene. Start reads the cache and
 * save files, loads the stage data named by the cache and, when a localized source is set, the
 * story sections, then starts music and the StartStoryScene coroutine. That coroutine runs
 * ShowSection once per section, in order. ShowSection fades the image in, has ShowSectionText fade
 * each text line in and out, then fades the image out. Meanwhile Update raises Time.timeScale
 * while a submit or cancel button is held, which speeds up every scaled wait and fade.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Rewired;

using StageControl;
using CharController;
using I2.Loc;

public class StroySceneControl : MonoBehaviour
{
    /// <summary>
    /// Read in Start and rewritten in StartStoryScene so the next scene knows which stage data file
    /// to load.
    /// </summary>
    public StageControl.cacheData cache;
    public CharController.saveData save;
    public bool debug = false;
    public GameObject inputHandle;
    public menuScript gameSettings;

    public GameObject storyContent;
    public AudioClip[] musicList;
    public GameObject textField;
    public GameObject imageField;
    public GameObject ffImg;

    public float imageFadeTime = 1.5f;
    public float nextSceneDelay = 0.5f;

    private Rewired.Player _rewiredPlayer;
    public StageDataControl stageData = new StageDataControl();
    public StorySceneData storySceneData = new StorySceneData();

    private Coroutine _showSection;
    private Coroutine _imageShow;
    private Coroutine _showText;

    private Text _text;
    private RawImage _image;

    private AudioSource _music;

    private bool _canFastForward = true;

    /// <summary>
    /// The cache must load before the stage data, because cache.stageDataFile names the stage file
    /// to read.
    /// </summary>
    void Start()
    {
        //initiate cache file
        cache = new cacheData();
        cache = cache.Load<cacheData>();
        Debug.Log("Loaded cache file: " + cache.selectedCharacter + ", stage " + cache.selectedStage + ", keepStatus " + cache.keepPlayerStatus);
        save = new CharController.saveData();
        save = save.Load<saveData>();
        Debug.Log("Loaded save file: " + save.OpenFileName);

        inputHandle = GameObject.Find("InputHandle");

        //Initiate stage data
        stageData.SetFilePath(FileHandler.SaveFilePath.StageDataPath);
        stageData = stageData.Load<StageDataControl>(cache.stageDataFile);
        stageData.initData();
        // Reaching a stage named EndingA, EndingB or EndingC marks that route complete and saves
        // at once, before any of the story plays.
        switch (stageData.stageName)
        {
            case "EndingA":
                save.CompleteRouteA = true;
                save.Save();
                break;
            case "EndingB":
                save.CompleteRouteB = true;
                save.Save();
                break;
            case "EndingC":
                save.CompleteRouteC = true;
                save.Save();
                break;
        }

        //Initiate Story scene content file and ui;
        if(stageData.storyLocSource != string.Empty)
        {
            Debug.Log("Load localize content file: StoryData/" + stageData.storyLocSource + " and " + stageData.storyFileName);
            storyContent = Instantiate(Resources.Load<GameObject>("StoryData/" + stageData.storyLocSource)) as GameObject;
            storySceneData.saveFileMode = CharController.SaveFileMode.text;
            storySceneData.SetFilePath(FileHandler.SaveFilePath.StoryScenePath);
            storySceneData = storySceneData.Load<StorySceneData>(stageData.storyFileName);
            Debug.Log("Load Story scene content file: " + storySceneData.filePath + cache.stageDataFile);
        }

        if(textField != null)
        {
            _text = textField.GetComponent<Text>();
            _text.text = string.Empty;
        }

        //Initiate music
        if (_music == null)
        {
            GameObject _playerMusic = GameObject.Find("music");
            if (_playerMusic != null)
            {
                _music = _playerMusic.GetComponent<AudioSource>();
            }
        }
    
        if (imageField != null)
        {
            _image = imageField.GetComponent<RawImage>();
        }

        // startMusicIdx indexes musicList directly, so it must lie inside the array the scene was
        // given.
        if(_music)
        {
            _music.clip = musicList[stageData.startMusicIdx];
            _music.Play();
        }

        // Fast forward is turned on and the time scale reset here, since a previous scene may have
        // left a different time scale.
        _canFastForward = true;
        Time.timeScale = 1.0f;
        StartCoroutine(StartStoryScene());
    }

    void Update()
    {
        // At 3.5x, scaled waits and deltaTime-based fades finish in about 1/3.5 of their real
        // time, so a 1.5 second fade takes about 0.43 seconds.
        if (getKeyStat() && _canFastForward)
        {
            Time.timeScale = 3.5f;
            if(ffImg)
            {
                ffImg.SetActive(true);
            }
        }
        else
        {
            Time.timeScale = 1.0f;
            if(ffImg)
            {
                ffImg.SetActive(false);
            }
        }
    }

    void OnGUI()
    {
        if (debug)
        {
            // Create a Rect the height of your button Text to safely contain your text. You can add some padding to make sure there is plenty for it to be visible.
            Rect mainScreen = new Rect(0f, 0f, 300f, 50f);
            mainScreen.x = new Vector2(0f, 0f).x + 5;
            // The label's bottom edge sits 70 pixels above the screen bottom (10 + 60), so its top
            // is Screen.height - 120, which is 960 on a 1080-pixel-high screen.
            mainScreen.y = Screen.height - 10 - mainScreen.height - (60f);
            string str = "Speed : " + Time.timeScale.ToString();
            // Display Text
            GUI.Label(mainScreen, str);
        }
    }

    IEnumerator StartStoryScene()
    {
        // Yielding each section's coroutine makes the sections play one after another, never
        // overlapping.
        for (int i = 0; i < storySceneData.sections.Count; i++)
        {
            _showSection = StartCoroutine(ShowSection(storySceneData.sections[i]));
            yield return _showSection;
        }
        // Turning off fast forward here lets Update return the time scale to 1 on its next frame,
        // so the fade-out and scene delay run at normal speed.
        _canFastForward = false;
        //Fade out bgm
        if (_music && !stageData.showTitleOnStart)
        {
            // When the next stage does not open on the title, the music object survives the scene
            // load and keeps playing instead of fading.
            DontDestroyOnLoad(_music);
        }
        else if (_music)
        { 
            float fadeTime = 3f;
            float t = 0; 
            // t is normalised time (0 to 1) and the loop stops once t reaches 1, so
            // volume hits 0 after one fadeTime and the fade takes fadeTime seconds.
            while (t < 1f)
            { 
                _music.volume = Mathf.Lerp(1, 0, t); 
                t += Time.deltaTime / fadeTime; 
                yield return null; 
            } 
            _music.volume = 0.0f;
        }

        // The cache is only rewritten when a next stage file is named; the scene change below
        // happens either way.
        if(stageData.nextStageData != string.Empty)
        {
            cache.stageDataFile = stageData.nextStageData;
            cache.selectedStage = stageData.nextStageName;
            cache.Save();
        }

        yield return new WaitForSeconds(nextSceneDelay);
        SceneManager.LoadScene(stageData.nextStageName);   
    }

    /// <summary>
    /// Returns true while any Rewired player holds either UI action, and always false before
    /// Rewired has finished initialising.
    /// </summary>
    private bool getKeyStat()
    {
        if(ReInput.isReady)
        {
            for (int i = 0; i < ReInput.players.playerCount; i++)
            {
                Player player = ReInput.players.GetPlayer(i);
                if (player.GetButton(_actionBottomRow1) || player.GetButton(_actionBottomRow2))
                {
                    return true;
                }
            }
        }
        return false;
    }

    private static string _actionBottomRow1 = "UISubmit";
    private static string _actionBottomRow2 = "UICancel";

    IEnumerator ShowSection(StorySceneSectionData data)
    {
        // A section without an image name shows nothing at all, not even its text.
        if (data.showImgName != string.Empty)
        {
            Texture tex = Resources.Load("StoryImage/" + data.showImgName, typeof(Texture)) as Texture; 
            _image.texture = tex;
            // The texture is assigned before the wait, so its alpha must already be 0 from the
            // previous fade-out or from the scene setup.
            yield return new WaitForSeconds(data.showDelay);
            Coroutine _fadeImage = StartCoroutine(fadeImageTarget(_image, 0, 1f));
            yield return _fadeImage;
            Coroutine _showText = StartCoroutine(ShowSectionText(data));
            yield return _showText;
            yield return new WaitForSeconds(data.fadeOutDelay);
            _fadeImage = StartCoroutine(fadeImageTarget(_image, 1f, 0f));
            yield return _fadeImage;
        }
    }

    IEnumerator ShowSectionText(StorySceneSectionData data)
    {
        for (int j = 0; j < data.details.Count; j++)
        {
            _text.text = LocalizationManager.GetTranslation(data.details[j].keyId);
            Coroutine _fadeText = StartCoroutine(fadeTextTarget(_text, 0, 1f));
            yield return _fadeText;
            yield return new WaitForSeconds(data.details[j].showingTime);
            _fadeText = StartCoroutine(fadeTextTarget(_text, 1f, 0f));
            yield return _fadeText;
        }
    }

    /// <summary>
    /// Only the alpha changes, while the colour channels stay as they are. With imageFadeTime 1.5
    /// at 60 frames a second, t grows by about 0.011 a frame, so the fade spans roughly 90 frames.
    /// The final assignment lands the exact target alpha that the loop can stop just short of.
    /// </summary>
    IEnumerator fadeImageTarget(RawImage target, float from = 0f, float to = 1f)
    {
        Color fromFadeColor = new Color(target.color.r, target.color.g, target.color.b, from);
        Color toFadeColor = new Color(target.color.r, target.color.g, target.color.b, to);

        float t = 0;
        // As in the music fade, t is normalised, so the loop ends once t reaches 1 and the fade
        // takes imageFadeTime seconds.
        while (t < 1f)
        {
            target.color = Color.Lerp(fromFadeColor, toFadeColor, t);
            t += Time.deltaTime / imageFadeTime;
            yield return null;
        }
        target.color = toFadeColor;
    }

    IEnumerator fadeTextTarget(Text target, float from = 0f, float to = 1f)
    {
        Color fromFadeColor = new Color(target.color.r, target.color.g, target.color.b, from);
        Color toFadeColor = new Color(target.color.r, target.color.g, target.color.b, to);

        float t = 0;
        while (t < 1f)
        {
            target.color = Color.Lerp(fromFadeColor, toFadeColor, t);
            // Text fades share imageFadeTime, so a text line takes as long to appear or vanish as
            // an image.
            t += Time.deltaTime / imageFadeTime;
            yield return null;
        }
        target.color = toFadeColor;
    }
}
