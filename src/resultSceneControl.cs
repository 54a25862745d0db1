/*
 * Drives the post-stage result screen. Start reloads the stage cache and the selected character's
 * JSON save, shows current exp on a slider, works out bonus exp and loads the level table. Update
 * accepts a press at most every half second. The first press hides the result panel, queues
 * exp-bar points through calculateExp and starts the bar animation; a later press fades out and
 * loads PrepareScene. ExpBar reports each finished point to FillLevelEnd, which plays level-up
 * effects and saves the character.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rewired;
using CharController;

public class resultSceneControl : MonoBehaviour {
    /// <summary>
    /// Holds the time of the last accepted press. Starting at 0.5 means the first press is accepted
    /// only once realtimeSinceStartup passes 1.0.
    /// </summary>
    float _acceptKeyTimeStep = 0.5f;

    public StageControl.cacheData cache;
    public GameObject root;
    public GameObject background;
    public GameObject statusWindow;
    public GameObject expResult;
    public GameObject expBar;
    public GameObject screenButton;
    public GameObject lblLvUp;

    public string totalKill;
    public string totalExp;
    public string bonusExp;
    public string finalExp;

    public Player systemInput;

    public CharacterControl character;
    /// <summary>
    /// Holds one snapshot per level gained, in the order calculateExp reaches them; FillLevelEnd
    /// indexes it by point idx.
    /// </summary>
    public List<CharacterControl> characterCheckPoint;
    public CharacterLevelData[] lvData;

    /// <summary>
    /// Set once by backgroundClick, so repeat presses start no second transition coroutine.
    /// </summary>
    bool _translatingToNextScene = false;

    void Start()
    {
        Time.timeScale = 1.0f;

        systemInput = ReInput.players.GetSystemPlayer();

        root = GameObject.Find("UI Root");
        background = GameObject.Find("UI Root/background");
        // The background starts at alpha 0; translateToScene later drives its alpha from 1 down to
        // 0.
        background.GetComponent<UITexture>().color = new Color(255, 255, 255, 0f);

        cache = new StageControl.cacheData();
        // Load replaces the instance created on the line above with the stored cache data.
        cache = cache.Load<StageControl.cacheData>();

        screenButton = GameObject.Find("UI Root/background/collider");
        statusWindow = GameObject.Find("UI Root/background/statusWindow");
        expResult = GameObject.Find("UI Root/background/result");
        expBar = GameObject.Find("UI Root/background/expBar");
        lblLvUp = GameObject.Find("UI Root/background/lblLvUp");

        // Stays off until OnGUI sees every exp point filled.
        screenButton.GetComponent<Collider>().enabled = false;
        // Subscribes to a static event on ExpBar, so FillLevelEnd is invoked as each point
        // finishes.
        ExpBar.FillEnd += FillLevelEnd;

        character = new CharacterControl();
        character.saveMode = SaveFileMode.text;
        character = character.loadJSON(cache.selectedCharacter + ".json");

        // The float casts keep the ratio fractional: exp 30 with next 120 gives 0.25, where
        // integer division would give 0.
        expBar.GetComponent<UISlider>().value = (float)character.exp / (float)character.next;
        Debug.Log("current exp: " + character.exp + " Slider value " + expBar.GetComponent<UISlider>().value);

        statusWindow.SetActive(true);
        statusWindow.GetComponent<statusWindows>().refreshStatus(character);

        //-- 計算獲得經驗
        int bonus = (int)Mathf.Round(cache.expGain * ((cache.stageLevel - character.level) * 0.2f));
        // The bonus is 20% of gained exp for each level the stage is above the character: expGain
        // 100, stage 5 and level 3 give 100 * 0.4 = 40. An equal level gives 0, and a lower stage
        // gives a negative product, which is clamped to 0.
        if (bonus < 0) { bonus = 0; }

        totalExp = cache.expGain.ToString();
        totalKill = cache.totalKill.ToString();
        bonusExp = bonus.ToString();
        // These strings are kept for display, and calculateExp parses finalExp back to an int.
        finalExp = (cache.expGain + bonus).ToString();

        Debug.Log("Total Kill: " + cache.totalKill + "\nTotal exp gain: " + cache.expGain);

        // 裝入角色升級資料 - characterLevelData
        //-- 使用檔名為人物id的json格式檔案名稱 ex: nh01_dolphin
        FileHandler.dataFileHandler loader = new FileHandler.dataFileHandler();
        loader.SetFilePath(FileHandler.SaveFilePath.CharacterDataPath);
        // The level table uses the same character id as the save file and is read without
        // decryption.
        lvData = loader.Load<CharacterLevelData[]>(cache.selectedCharacter, false); // no encrypt
    }

    // Update is called once per frame
    void Update()
    {
        if (systemInput.GetButton("Submit") ||
            systemInput.GetButton("Cancel") ||
            systemInput.GetButton("Fire1") ||
            systemInput.GetButton("Fire2"))
        {
            // Uses real time, so timeScale has no effect. A held button is accepted roughly twice
            // a second.
            if (Time.realtimeSinceStartup - _acceptKeyTimeStep > 0.5f)
            {
                // While the result panel is visible, a press closes it and starts the exp fill.
                // Once the panel is hidden, presses go to backgroundClick even if the fill is
                // still running.
                if (expResult.gameObject.activeInHierarchy)
                {
                    closeResult();
                    _acceptKeyTimeStep = Time.realtimeSinceStartup;
                }
                else
                {
                    backgroundClick();
                    _acceptKeyTimeStep = Time.realtimeSinceStartup;
                }
            }
        }
    }
    void OnGUI()
    {
        // Copied on every GUI call so the status window's EXP follows the bar's animated value.
        statusWindow.GetComponent<statusWindows>().EXP = expBar.GetComponent<ExpBar>().displayExp;
        if (expBar.GetComponent<ExpBar>().allFillEnd)
        {
            screenButton.GetComponent<Collider>().enabled = true;
        }
    }

    public void closeResult()
    {
        expResult.SetActive(false);
        ExpBar expbarScript = expBar.GetComponent<ExpBar>();
        calculateExp();
        // calculateExp must run first so that lerpPoint holds the queued points before the
        // animation starts.
        expbarScript.startLerp();
    }

    public void calculateExp()
    {
        int exp;
        ExpBar expbarScript = expBar.GetComponent<ExpBar>();

        // Parses the display string, so finalExp must still hold the integer written in Start.
        exp = int.Parse(finalExp);
        Debug.Log("Start Current exp: " + exp);
        CharacterControl newCharacter = new CharacterControl();
        newCharacter.setCharacterData(lvData, character.level);
        // The pre-gain level is added to charList first, ahead of any level-up snapshots.
        statusWindow.GetComponent<statusWindows>().charList.Add(newCharacter);

        while (exp > 0)
        {
            // Each pass either finishes a level or spends what is left. With exp 80 of next 100
            // and 50 gained, 20 fills the bar, a point from 80 to 100 is queued, the level rises,
            // and 30 carries into the next pass.
            if (character.exp + exp >= character.next && character.next != 0)
            {
                exp -= (character.next - character.exp);
                expbarScript.lerpPoint.Add(new ExpBar.expPoint(0, character.next, character.exp, character.next));
                character.characterLvUp(lvData);
                CharacterControl newCharacter2 = new CharacterControl();
                newCharacter2.setCharacterData(lvData, character.level);
                characterCheckPoint.Add(newCharacter2);
                statusWindow.GetComponent<statusWindows>().charList.Add(newCharacter2);
                Debug.Log("Character level up to: " + character.level);
            }
            else
            {
                // A next of 0 ends the loop and drops the remaining exp without queuing a point;
                // the != 0 test above routes this case here.
                if (character.next == 0)
                {
                    exp = 0;
                    break;
                }
                // Queues a partial fill from the current exp to current plus remainder; this is
                // always the last point queued.
                expbarScript.lerpPoint.Add(new ExpBar.expPoint(0, character.next, character.exp, character.exp + exp));
                character.exp += exp;
                exp = 0;
            }
            Debug.Log("Current exp: " + exp);
        }
    }

    public void FillLevelEnd(int idx, bool levelup)
    {
        // Runs for every filled point, level-up or not, so the save below is written once per
        // point.
        Debug.Log("Point " + idx + " filled.");
        if (levelup)
        {
            GameObject flash = GameObject.Find("flash");
            flash.GetComponent<TweenAlpha>().Play();
            if (statusWindow != null)
            {
                // This matches only if idx is the point's position in lerpPoint. calculateExp
                // queues level-up points before the partial one and adds one checkpoint per
                // level-up, so the k-th level-up point matches characterCheckPoint[k].
                statusWindow.GetComponent<statusWindows>().showLevelUp(characterCheckPoint[idx]);
                if (lblLvUp != null)
                {
                    lblLvUp.GetComponent<TweenScale>().Play();
                    lblLvUp.GetComponent<TweenAlpha>().Play();
                }
            }
            //-- 本來想像DFK一樣升級換皮 但這邊改成跳出SHOWER
        }

        //-- 此處存檔時, 若使用檔名為角色ID則會更換名稱為角色中文名 導致存不到存檔裡
        character.saveJSON(cache.selectedCharacter + ".json");

        Debug.Log("Character Saved.");
    }

    public void backgroundClick()
    {
        if (!_translatingToNextScene)
        {
            Debug.Log("screen click.");
            _translatingToNextScene = true;
            StartCoroutine(translateToScene("PrepareScene", .5f));
        }
    }

    IEnumerator translateToScene(string sceneName, float time)
    {
        // The fade runs alpha from 1 to 0 over time seconds; with time 0.5, a frame at t 0.25
        // gives alpha 0.5.
        float t = 0;
        float alpha = 0f;

        while (t < time)
        {
            alpha = Mathf.Lerp(1, 0, t / time);
            t += Time.deltaTime;

            // Values under 0.05 snap to 0, so the last frames of the fade show nothing.
            if (alpha <= 0.05f)
            {
                alpha = 0;
            }

            background.GetComponent<UITexture>().alpha = alpha;
            yield return null;
        }

        // Waits another half second after the fade, then forces alpha to 0 in case the last frame
        // stopped short, and loads the named scene.
        yield return new WaitForSeconds(.5f);

        background.GetComponent<UITexture>().alpha = 0;
        Application.LoadLevel(sceneName);
    }

}
