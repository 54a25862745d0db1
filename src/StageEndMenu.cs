/*
 * Drives the end-of-stage menu: it toggles the clear and fail labels and builds one score panel
 * per player from a hidden template. initScorePanel writes the clear time as "mm : ss". It splits
 * the score root's width into three slots centred on the screen and clones the template into the
 * slots in player order. Child objects are looked up by name in OnEnable, Start and
 * initScorePanel, so the references exist whichever of them runs first.
 */
using System.Collections.Generic;
using UnityEngine;
using CharController;
using UnityEngine.UI;

public class StageEndMenu : MonoBehaviour
{
    public GameObject lblClear;
    public GameObject lblClearTime;
    public GameObject lblFail;
    /// <summary>
    /// Screen x positions of the three slots: left, centre and right.
    /// </summary>
    public float[] PanelPos;
    public float panelOffsetX = 12;
    public List<GameObject> ScoresPanel;

    private int _playersCount;
    private GameObject _scorePanel;
    private GameObject _scorePanelRoot;
    private UIWidget _parent;

    /// <summary>
    /// Hides the ScoreBoard template so only its clones are shown.
    /// </summary>
    private void Start()
    {
        lblClear = transform.Find("lblClear").gameObject;
        lblFail = transform.Find("lblFail").gameObject;
        lblClearTime = lblClear.transform.Find("lblClearTime").gameObject;
        _scorePanel = transform.Find("ScoreBoard").gameObject;
        _scorePanel.SetActive(false);
        _scorePanelRoot = transform.Find("ScoreBoardRoot").gameObject;
        _parent = GetComponent<UIWidget>();
    }

    /// <summary>
    /// Unity calls OnEnable before Start, so this fills the label and panel references before Start
    /// has run.
    /// </summary>
    void OnEnable()
    {
        lblClear = transform.Find("lblClear").gameObject;
        lblFail = transform.Find("lblFail").gameObject;
        if (!_scorePanel)
        {
            _scorePanel = transform.Find("ScoreBoard").gameObject;
        }
        if (!_scorePanelRoot)
        {
            _scorePanelRoot = transform.Find("ScoreBoardRoot").gameObject;
        }
        if (!lblClearTime)
        {
            lblClearTime = lblClear.transform.Find("lblClearTime").gameObject;
        }
    }

    /// <summary>
    /// Requires at most three players, because slots come from the three-entry PanelPos, and
    /// playersControl must hold at least playersCount entries.
    /// </summary>
    public void initScorePanel(int playersCount, float gameingTime, List<player> playersControl)
    {
        if (!_scorePanel)
        {
            _scorePanel = transform.Find("ScoreBoard").gameObject;
        }
        if (!_scorePanelRoot)
        {
            _scorePanelRoot = transform.Find("ScoreBoardRoot").gameObject;
        }
        if (!lblClearTime)
        {
            lblClearTime = lblClear.transform.Find("lblClearTime").gameObject;
        }
        float w = 0;
        float t = gameingTime;
        // The cast applies to t before the division, so 125.4 seconds gives 125 / 60 = 2 and the
        // text "02".
        string m = ((int)t / 60).ToString("00");
        // Seconds come from the float remainder and are rounded by the "00" format, so 125.4 gives
        // 5.4 and the text "05".
        string s = (t % 60).ToString("00");
        // Only the y of this screen point is used later, so every clone sits at the template's
        // height.
        var pos = UICamera.mainCamera.WorldToScreenPoint(_scorePanel.transform.position);
        scoreboardPanel.GetValueObj(lblClearTime).GetComponent<UILabel>().text = m + " : " + s;
        PanelPos = new float[3];
        _playersCount = playersCount;
        ScoresPanel = new List<GameObject>();
        // Each panel is a third of the root panel's width, so a 900-wide root gives w = 300.
        w = (_scorePanelRoot.GetComponent<UIPanel>().width)/3f;
        PanelPos[1] = Screen.width / 2;
        // Slots are centred on the screen and spaced by a panel width plus panelOffsetX. For a
        // 1920 screen, w 300 and offset 12, the slots are at 648, 960 and 1272.
        PanelPos[0] = PanelPos[1] - (w + panelOffsetX);
        PanelPos[2] = PanelPos[1] + (w + panelOffsetX);
        for (var i = 0; i < playersCount; i++)
        {
            // Passing false keeps the template's local transform under the root, and the world
            // position is then set explicitly below.
            var panel = Instantiate(_scorePanel, _scorePanelRoot.transform, false);
            var panelWidget = panel.GetComponent<UIWidget>();
            var scoreboard = panel.GetComponent<scoreboardPanel>();
            ScoresPanel.Add(panel);
            scoreboard.assignInfo(playersControl[i].characterData);
            panelWidget.SetRect(0, 0, w, _scorePanelRoot.GetComponent<UIPanel>().height);
            // Player i goes to slot i, so the first player takes the left slot, not the centre.
            panelWidget.transform.position = UICamera.mainCamera.ScreenToWorldPoint(new Vector3(PanelPos[i], pos.y, 0));
            panel.SetActive(true);
        }
    }

    public void showClearMenu()
    {
        lblClear.SetActive(true);
        lblFail.SetActive(false);
    }

    public void showFailMenu()
    {
        lblClear.SetActive(false);
        lblFail.SetActive(true);
    }
}
