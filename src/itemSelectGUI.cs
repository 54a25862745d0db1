/*
 * Shows an inventory bar. refreshInventoryGUI copies an Inventory's items into the slot images and
 * quantity labels. selectItem moves a highlight onto a slot and fills the title and description
 * texts. refreshInventoryGUI, selectItem and the delayed refreshPanel all raise OnItemRefresh with
 * the selected slot's GameObject. The description panel is hidden on every enable and disable,
 * then shown by OpenItemDescription 0.95 seconds after enabling and snapped to a side anchor. Slot
 * i in inventoryRef always stands for itemsList[i] in the stored Inventory.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using CharController;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;

/// <summary>
/// Item select GUI.
/// </summary>
public class itemSelectGUI : MonoBehaviour
{
    public Sprite emptyImage;
    public Sprite selectedBorder;
    public Inventory playerInventory;
    public GameObject selectedSprite;
    public Transform description_tran;
    public Transform leftAnchor;
    public Transform rightAnchor;
    /// <summary>
    /// Slots in display order. Each slot needs an Image and a child named "qty" that carries a
    /// TMP_Text.
    /// </summary>
    public List<GameObject> inventoryRef;

    public AudioSource soundSource;
    public AudioClip selectSound;
    public AudioClip showSound;
    public AudioClip closeSound;

    /// <summary>
    /// Listeners receive the slot GameObject for the current selection, not the item data.
    /// </summary>
    public delegate void onItemRefresh(GameObject selectedObject);
    public event onItemRefresh OnItemRefresh;

    /// <summary>
    /// True while displayOneShot's timed show is running, so a second call made during the wait
    /// does nothing.
    /// </summary>
    bool _displayingByDPad;
    Text _itemTitle;
    Text _itemDescription;

    void Start()
    {
        // Unassigned references fall back to fixed paths under "Canvas". The code below requires
        // description_tran to resolve and to have "title" and "description" children with Text
        // components.
        if (!description_tran)
        {
            description_tran = transform.Find("Canvas/itemDescription");
        }
        if (!leftAnchor)
        {
            leftAnchor = transform.Find("Canvas/leftAnchor");
        }
        if (!rightAnchor)
        {
            rightAnchor = transform.Find("Canvas/rightAnchor");
        }

        Transform itemTitle = description_tran.transform.Find("title");
        Transform itemDescription = description_tran.transform.Find("description");

        _itemTitle = itemTitle.gameObject.GetComponent<Text>();
        _itemDescription = itemDescription.gameObject.GetComponent<Text>();

        description_tran.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        if (description_tran)
        {
            description_tran.gameObject.SetActive(false);
        }
        // On the first activation OnEnable runs before Start, so description_tran can still be
        // null here; the null checks cover that case.
        Invoke("OpenItemDescription", 0.95f);
    }

    void OnDisable()
    {
        if (description_tran)
        {
            description_tran.gameObject.SetActive(false);
        }
    }




    void Update()
    {

    }

    void OpenItemDescription()
    {
        if (description_tran)
        {
            // With no items the panel stays hidden.
            if (playerInventory.itemsList.Count == 0)
            {
                return;
            }

            // The count check guards a selectedItem past the end of the list. A selected item with
            // qty 0 also leaves the panel hidden.
            if (playerInventory.itemsList.Count > playerInventory.selectedItem &&
                playerInventory.itemsList[playerInventory.selectedItem].qty > 0)
            {
                description_tran.gameObject.SetActive(true);

                // The panel stays on whichever side of the main camera it already sits. If its x
                // is greater than the camera's, it goes to rightAnchor; otherwise, including an
                // exactly equal x, it goes to leftAnchor.
                if (description_tran.position.x > Camera.main.transform.position.x)
                {
                    description_tran.position = rightAnchor.position;
                }
                else
                {
                    description_tran.position = leftAnchor.position;
                }
            }
        }
    }

    //refresh GUI from external data
    public void refreshInventoryGUI(Inventory data, Dictionary<string, GameObject> objList)
    {
        // Stored so that later selectItem and refreshPanel calls read this same inventory.
        playerInventory = data;
        if (inventoryRef.Count > 0)
        {
            for (int i = 0; i < inventoryRef.Count; i++)
            {
                GameObject qty_obj = inventoryRef[i].transform.Find("qty").gameObject;
                TMP_Text qty = qty_obj.GetComponent<TMP_Text>();
                // Slots past the item count show emptyImage and a blank label, as do items with
                // qty 0. Example: with 2 items and 4 slots, slots 2 and 3 are blank.
                if (i < data.itemsList.Count)
                {
                    if (data.itemsList[i].qty > 0)
                    {
                        // The sprite is looked up in objList by item name, so every item with qty
                        // above 0 needs a matching key.
                        inventoryRef[i].GetComponent<Image>().overrideSprite = objList[data.itemsList[i].name].GetComponent<Image>().overrideSprite;
                        // Example: qty 2 with maxQty 9 gives the label "2/9".
                        qty.SetText(data.itemsList[i].qty.ToString() + "/" + data.itemsList[i].maxQty.ToString());
                    }
                    else
                    {
                        inventoryRef[i].GetComponent<Image>().overrideSprite = emptyImage;
                        qty.SetText(string.Empty);
                    }

                }
                else
                {
                    inventoryRef[i].GetComponent<Image>().overrideSprite = emptyImage;
                    qty.SetText(string.Empty);
                }
            }

            //recall item on refresh
            if (OnItemRefresh != null)
            {
                // selectedItem indexes the slot list here, so it must be less than
                // inventoryRef.Count.
                OnItemRefresh(inventoryRef[data.selectedItem]);
            }
        }
    }

    //warm up time before refreshing
    public void refreshPanelGUI(float t = 0.1f)
    {
        StartCoroutine(refreshPanel(t));
    }

    public IEnumerator refreshPanel(float t)
    {
        // selectedItem is read after the wait, so a selection change made during the delay is the
        // one reported.
        yield return new WaitForSeconds(t);

        if (OnItemRefresh != null)
        {
            OnItemRefresh(inventoryRef[playerInventory.selectedItem]);
        }
    }

    //select item
    public void selectItem(int idx)
    {
        // The highlight moves before the empty check, so it follows idx even when the inventory
        // has no items. idx must be a valid slot index.
        selectedSprite.GetComponent<Image>().rectTransform.position = inventoryRef[idx].GetComponent<Image>().rectTransform.position;

        if (playerInventory.itemsList.Count == 0)
        {
            return;
        }

        if (playerInventory.itemsList.Count > idx)
        {
            if (playerInventory.itemsList[idx].qty > 0)
            {
                // The title comes from displayName and the description from itemName. Each
                // LocalizedString is turned into the translated text on assignment.
                LocalizedString titleLocString = playerInventory.itemsList[idx].displayName;
                LocalizedString desLocString = playerInventory.itemsList[idx].itemName;

                if (_itemTitle != null)
                {
                    _itemTitle.text = titleLocString;
                }

                if (_itemDescription != null)
                {
                    _itemDescription.text = desLocString;
                }
            }
            else
            {
                // A slot with qty 0 clears both texts. An idx past the end of the item list leaves
                // the previous texts untouched.
                if (_itemTitle != null)
                {
                    _itemTitle.text = string.Empty;
                }

                if (_itemDescription != null)
                {
                    _itemDescription.text = string.Empty;
                }

            }
        }

        //recall item on refresh
        if (OnItemRefresh != null)
        {
            // Reached for any idx once the inventory holds at least one item, including slots with
            // no item.
            OnItemRefresh(inventoryRef[idx]);
        }
    }

    /// <summary>
    /// Each play method does nothing when its clip is unassigned. soundSource must be set whenever
    /// a clip is set.
    /// </summary>
    public void playSelectSound()
    {
        if (selectSound != null)
        {
            soundSource.PlayOneShot(selectSound);
        }
    }

    public void playShowMenuSound()
    {
        if (showSound != null)
        {
            soundSource.PlayOneShot(showSound);
        }
    }

    public void playCloseMenuSound()
    {
        if (closeSound != null)
        {
            soundSource.PlayOneShot(closeSound);
        }
    }

    public bool isDisplayingOneShot()
    {
        return _displayingByDPad;
    }

    /// <summary>
    /// Activating the GameObject also runs OnEnable, which schedules the delayed description panel.
    /// The flag is cleared only after the object is hidden again.
    /// </summary>
    public IEnumerator displayOneShot(float t)
    {
        if (!_displayingByDPad)
        {
            _displayingByDPad = true;

            gameObject.SetActive(true);
            playSelectSound();
            yield return new WaitForSeconds(t);

            gameObject.SetActive(false);
            _displayingByDPad = false;
        }
    }
}
