/*
 * Keeps one player's HUD panel in step with that player's character data. Start finds the HP, SP
 * and EP bars, the lives label, the name label and the selected-item widgets, and binds to the
 * player component on playerData. OnGUI then copies the current values into them and resets the HP
 * bar's damage timer whenever HP has changed since the last copy. The combo label is hidden once
 * no new hits arrive within comboCounterTime. The item icon and quantity update through the item
 * GUI's OnItemRefresh event, which createItemEvent subscribes to.
 */
using UnityEngine;
using UnityEngine.UI;
using CharController;

public class statusPanel : MonoBehaviour {

    public int playerId; //1~4 P~P4
    public GameObject playerData; //Take player control script.
    public GameObject comboHitLabel;
    public float comboCounterTime = 2.75f;


    private player _playerControl;
    private UILabel _name;
    private energyBarInfo _playerHP, _playerSP, _playerEP;
    private UILabel _playerLP;
    private UITexture _selectedItem;
    private UILabel _selectedItemQty;
    /// <summary>
    /// HP at the last copy, used to detect a change between GUI passes.
    /// </summary>
    private float _compareHP;
    private float _comboCounter;
    private bool _fadingOutCounter;

    /// <summary>
    /// True while a combo fade-out wait is in progress.
    /// </summary>
    public bool isFadingOutCounter
    {
        get
        {
            return _fadingOutCounter;
        }
    }

    void Start()
    {
        _playerHP = gameObject.transform.Find("hpBar").gameObject.GetComponent<energyBarInfo>();
        _playerSP = gameObject.transform.Find("spBar").gameObject.GetComponent<energyBarInfo>();
        _playerEP = gameObject.transform.Find("epBar").gameObject.GetComponent<energyBarInfo>();
        _playerLP = gameObject.transform.Find("lblLP").gameObject.GetComponent<UILabel>();
        _name = gameObject.transform.Find("lblCharacterName").gameObject.GetComponent<UILabel>();
        _selectedItem = gameObject.transform.Find("selectedItem").gameObject.GetComponent<UITexture>();
        _selectedItemQty = _selectedItem.transform.Find("lblqty").gameObject.GetComponent<UILabel>();

        _comboCounter = 0;

        if (playerData != null && playerData.GetComponent<player>() != null)
        {
            _playerControl = playerData.GetComponent<player>();
            _name.text = _playerControl.characterData.name;
            _compareHP = _playerControl.characterData.hp;
            // The half-second delay gives the item GUI time to exist before the current selection
            // is pushed to it.
            StartCoroutine(refreshWithDelay(0.5f));
        }
    }

    public void fadeOutComboCounter()
    {
        StartCoroutine(startFadeOutComboCounter(comboCounterTime));
    }

    /// <summary>
    /// Re-selects the inventory's current item on the player's item GUI, which can raise
    /// OnItemRefresh and update this panel's icon.
    /// </summary>
    System.Collections.IEnumerator refreshWithDelay(float t)
    {
        yield return new WaitForSeconds(t);
        if (_playerControl)
        {
            _playerControl.itemGUI.selectItem(_playerControl.characterData.inventory.selectedItem);
        }
    }

    /// <summary>
    /// Records the hit total, waits, and hides the combo label only if the total has not changed. A
    /// new hit during the wait keeps the label visible.
    /// </summary>
    System.Collections.IEnumerator startFadeOutComboCounter(float time)
    {
        player control = playerData.GetComponent<player>();
        int currentMaxCombo = 0;
        if (control)
        {
            _fadingOutCounter = true;
            currentMaxCombo = control.getTotalHit();
            yield return new WaitForSeconds(time);
            if (control.getTotalHit() == currentMaxCombo)
            {
                comboHitLabel.SetActive(false);
            }
            _fadingOutCounter = false;
        }
    }

    public void refreshPanelItemGUI(float t = 0.1f)
    {
        StartCoroutine(refreshWithDelay(t));
    }

    /// <summary>
    /// Handles OnItemRefresh by copying the selected object's Image texture and showing quantity
    /// over maximum, so qty 3 of maxQty 5 reads "3/5".
    /// </summary>
    private void StatusPanel_OnItemRefresh(GameObject selectedObject)
    {
        player control = _playerControl;
        if (_selectedItem == null)
        {
            _selectedItem = gameObject.transform.Find("selectedItem").gameObject.GetComponent<UITexture>();
        }
        if (_selectedItemQty == null)
        {
            _selectedItemQty = _selectedItem.transform.Find("lblqty").gameObject.GetComponent<UILabel>();
        }
        // Updates only when the inventory is non-empty and the selected index is in range;
        // otherwise the icon and text keep their last values.
        if (control != null && control.characterData.inventory.itemsList.Count > 0 && control.characterData.inventory.selectedItem < control.characterData.inventory.itemsList.Count)
        {
            _selectedItem.mainTexture = selectedObject.GetComponent<Image>().mainTexture;
            _selectedItemQty.text = control.characterData.inventory.itemsList[control.characterData.inventory.selectedItem].qty.ToString() + "/" + control.characterData.inventory.itemsList[control.characterData.inventory.selectedItem].maxQty.ToString();
        }
    }

	/// <summary>
	/// Copies the values on every GUI event. Until the player component is found it retries the
	/// lookup each pass, so the panel can bind after Start.
	/// </summary>
	void OnGUI() {
        if(playerData != null)
        {
            if(_playerControl != null)
            {
                CharacterData c = _playerControl.characterData;
                // Restarts the HP bar's damage timer on any HP change, up or down.
                if (_compareHP != c.hp)
                {
                    _playerHP.resetDmgTimer();
                }
                _playerHP.maxPoint = c.maxHp;
                _playerHP.point = c.hp;
                _playerSP.maxPoint = c.maxSp;
                _playerSP.point = c.sp;
                _playerEP.maxPoint = c.maxEp;
                _playerEP.point = c.ep;
                _playerLP.text = "x " + c.lp.ToString();
                _compareHP = c.hp;
                setName(c.name);
            }
            else
            {
                _playerControl = playerData.GetComponent<player>();
            }
        }
	}

    public void setName(string name)
    {
        if(_name != null)
        {
            _name.text = name;
        }
    }

    /// <summary>
    /// Each call adds another subscription, so calling it twice makes each refresh run the handler
    /// twice.
    /// </summary>
    public void createItemEvent()
    {
        playerData.GetComponent<player>().itemGUI.GetComponent<itemSelectGUI>().OnItemRefresh += StatusPanel_OnItemRefresh;
    }
}
