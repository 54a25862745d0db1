/*
 * Drives a world item that a player collects, either on contact or through an explicit PickUp
 * call, and shows a localized floating label near it. Unity runs Awake, then OnEnable, then Start.
 * Awake fixes the rotation, and OnEnable clears the picked-up flag and starts a coroutine that
 * builds the label 0.1 seconds later. Subclasses fill baseData in their Start override, so the
 * label reads their display name and quantity. Items with isPickupItem false are collected by
 * OnCollisionEnter. The others show their label while a player is inside their trigger and are
 * collected only through PickUp, which hands the item to the player's CharacterControl.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using TMPro;

namespace CharController
{
    public class itemBase : MonoBehaviour
    {

        [SerializeField]
        public float lifeTime;

        public bool isPickupItem;
        public bool loadItemLabel = false;
        public ItemType itemType;

        /// <summary>
        /// Item record handed to the player's inventory; setItemLabel uses its displayName as the
        /// localization key and its qty as the shown count.
        /// </summary>
        public ItemInfo baseData;

        /// <summary>
        /// Passed whole to getRecoveryItem when itemType is etcItem; Awake replaces its attack area
        /// list with the single entry "hit".
        /// </summary>
        public CharacterData itemInfo;

        /// <summary>
        /// Optional effect object that is moved onto the collector, reparented to it and switched
        /// on at collection.
        /// </summary>
        public GameObject particle;

        /// <summary>
        /// Floating text object; setItemLabel builds it from resources when it is unassigned, and
        /// it is visible only while a player stands in the trigger.
        /// </summary>
        public GameObject itemLabel;

        /// <summary>
        /// Euler angles the item is reset to in Awake and again 0.1 seconds after each enable.
        /// </summary>
        public Vector3 startRotation;

        public GameObject flyingAtkObject;

        private TMP_Text _tmLabel;
        private string _displayName = string.Empty;

        void Awake()
        {
            itemInfo.attackAreaName = new string[] { "hit" };

            gameObject.transform.localEulerAngles = startRotation;
            // Frozen rotation lets physics move the item without turning it.
            GetComponent<Rigidbody>().freezeRotation = true;


        }

        /// <summary>
        /// PickUp sets this before anything else, so later calls return null; OnEnable clears it,
        /// so re-enabling the object makes it collectible again.
        /// </summary>
        private bool _hasPickup = false;
        public virtual void OnEnable()
        {
            _hasPickup = false;

            StartCoroutine(RotationItem());
        }

        /// <summary>
        /// Lets physics rotate the item for 0.1 seconds after enabling, then snaps it back and
        /// refreezes it before building the label; on the first enable, this delay puts the label
        /// after the subclass Start has filled baseData.
        /// </summary>
        IEnumerator RotationItem()
        {
            GetComponent<Rigidbody>().freezeRotation = false;
            yield return new WaitForSeconds(0.1f);
            gameObject.transform.localEulerAngles = startRotation;
            GetComponent<Rigidbody>().freezeRotation = true;
            setItemLabel();
        }

        public virtual void Start()
        {

        }


        void Update()
        {

        }

        public void setItemLabel()
        {
            // Without loadItemLabel no label is built, and the trigger handlers also ignore the
            // player.
            if (loadItemLabel)
            {
                // The label, its font and the translated name are set up only once; later calls
                // only rewrite the text.
                if (!itemLabel)
                {
                    itemLabel = Instantiate(Resources.Load("items/itemText")) as GameObject;
                    itemLabel.transform.position = gameObject.transform.position;
                    // As a child, the label follows the item and is hidden or destroyed along with
                    // it.
                    itemLabel.transform.parent = gameObject.transform;

                    _tmLabel = itemLabel.GetComponent<TMP_Text>();
                    _displayName = LocalizationManager.GetTranslation(baseData.displayName);

                    // Picks a font asset for the current language code; any code not listed here
                    // gets the default asset.
                    switch (LocalizationManager.CurrentLanguageCode)
                    {
                        case "en-US":
                            _tmLabel.font = Resources.Load<TMP_FontAsset>("Fonts & Materials/IMPACT SDF");
                            break;
                        case "zh-HK":
                            _tmLabel.font = Resources.Load<TMP_FontAsset>("Fonts & Materials/NotoSerifTC-Regular SDF");
                            break;
                        case "zh-CN":
                            _tmLabel.font = Resources.Load<TMP_FontAsset>("Fonts & Materials/NotoSerifSC-Regular SDF");
                            break;
                        case "ja":
                            _tmLabel.font = Resources.Load<TMP_FontAsset>("Fonts & Materials/NotoSerifJP-Regular SDF");
                            break;
                        default:
                            _tmLabel.font = Resources.Load<TMP_FontAsset>("Fonts & Materials/Microsoft Jhenghei SDF");
                            break;
                    }


                }

                // Example: an etcItem shows only the sprite tag and its name, while any other item
                // with qty 3 shows the name followed by " x3".
                if (itemType == ItemType.etcItem)
                {
                    itemLabel.GetComponent<TMP_Text>().SetText("<sprite name=\"x\"> " + _displayName);
                }
                else
                {
                    itemLabel.GetComponent<TMP_Text>().SetText("<sprite name=\"x\"> " + _displayName + " x" + baseData.qty);
                }

                // Stays hidden until OnTriggerEnter reports a player inside the item's trigger.
                itemLabel.SetActive(false);
            }
        }

        void OnCollisionEnter(Collision col)
        {
            // Contact path for items with isPickupItem false; the other object must be tagged
            // player.
            if (col.gameObject.tag.CompareTo("player") == 0 && !isPickupItem)
            {
                Debug.Log("Player get item: " + gameObject.name);

                if (GetComponent<AudioSource>() != null)
                {
                    GetComponent<AudioSource>().Play();
                }

                if (particle != null)
                {
                    particle.transform.position = col.gameObject.transform.position;
                    // Reparenting the effect to the player keeps it alive when Destroy removes
                    // this object below.
                    particle.transform.parent = col.gameObject.transform;
                    particle.SetActive(true);

                }

                GetComponent<BoxCollider>().enabled = false;

                if (GetComponent<MeshRenderer>() != null)
                {
                    GetComponent<MeshRenderer>().enabled = false;
                }

                if (GetComponent<SpriteRenderer>() != null)
                {
                    GetComponent<SpriteRenderer>().enabled = false;
                }

                if (GetComponent<BoxCollider>() != null)
                {
                    GetComponent<BoxCollider>().enabled = false;
                }

                // The item stays alive for three seconds without its collider or renderers, so its
                // AudioSource can keep playing, and then it is destroyed together with its
                // remaining children.
                Destroy(gameObject, 3.0f);
            }
        }

        void OnTriggerEnter(Collider other)
        {
            // Only pickup items with a label react. The tag check runs on the collider's root, so
            // any child collider of the player counts.
            if (other.transform.root != null && isPickupItem && loadItemLabel)
            {

                if (other.transform.root.tag.CompareTo("player") == 0)
                {
                    player checkPlayer = other.transform.root.GetComponent<player>();

                    if (checkPlayer != null)
                    {
                        // Marks the player as standing by an item; OnTriggerExit clears the mark.
                        checkPlayer.inItemArea = true;

                        if (itemLabel)
                        {
                            itemLabel.SetActive(true);
                        }



                        Debug.Log(other.name + "(" + other.tag + ") Player " + checkPlayer.name + " enter Trigger");

                    }

                }
            }

        }

        void OnTriggerExit(Collider other)
        {
            if (other.transform.root != null && isPickupItem && loadItemLabel)
            {

                if (other.transform.root.tag.CompareTo("player") == 0)
                {
                    player checkPlayer = other.transform.root.GetComponent<player>();

                    if (checkPlayer != null)
                    {
                        // Leaving any item's trigger clears the flag, even while the player still
                        // overlaps another item.
                        checkPlayer.inItemArea = false;

                        if (itemLabel)
                        {
                            itemLabel.SetActive(false);
                        }

                        Debug.Log(other.name + "(" + other.tag + ") Player " + checkPlayer.name + " exit Trigger");

                    }

                }
            }

        }

        /// <summary>
        /// Empty hook that subclasses may override.
        /// </summary>
        public virtual void calculateAttackData()
        {

        }

        /// <summary>
        /// Needs a player component on the given object. Returns null without doing anything when
        /// the item was already taken or when checkItemIsFull reports true for baseData.name.
        /// </summary>
        public ItemInfo PickUp(GameObject player)
        {
            CharacterControl pc = player.GetComponent<player>().characterData;
            if (!hasPickup() && !pc.checkItemIsFull(baseData.name))
            { 
                _hasPickup = true;

                if (GetComponent<AudioSource>() != null)
                {
                    GetComponent<AudioSource>().Play();
                }

                if (particle != null)
                {
                    particle.transform.position = player.transform.position;
                    particle.transform.parent = player.transform;
                    particle.SetActive(true);
                }

                if (GetComponent<BoxCollider>() != null)
                {
                    GetComponent<BoxCollider>().enabled = false;
                }

                if (GetComponent<CapsuleCollider>() != null)
                {
                    GetComponent<CapsuleCollider>().enabled = false;
                }

                if (GetComponent<SphereCollider>() != null)
                {
                    GetComponent<SphereCollider>().enabled = false;
                }

                if (GetComponent<MeshRenderer>() != null)
                {
                    GetComponent<MeshRenderer>().enabled = false;
                }

                if (GetComponent<SpriteRenderer>() != null)
                {
                    GetComponent<SpriteRenderer>().enabled = false;
                }

                if (GetComponent<BoxCollider>() != null)
                {
                    GetComponent<BoxCollider>().enabled = false;
                }

                // Deactivating the object stops this component's coroutines and hides it together
                // with its children.
                gameObject.SetActive(false);

                if (itemLabel != null && itemLabel.activeInHierarchy == true)
                {
                    itemLabel.SetActive(false);
                }


                // An etcItem passes itemInfo to getRecoveryItem, and the method then falls through
                // to return null.
                if (itemType == ItemType.etcItem)
                {
                    pc.getRecoveryItem(itemInfo);
                }
                else
                {
                    // Returns null when getItem returns true. Otherwise it returns baseData itself
                    // when checkItemIsFull now reports true for this name, and the result of
                    // replaceInventoryItem if not.
                    bool isFull = pc.getItem(baseData);

                    if (isFull)
                    {
                        return null;
                    }

                    if (pc.checkItemIsFull(baseData.name))
                    {
                        return baseData;
                    }
                    else
                    {
                        return pc.replaceInventoryItem(baseData);
                    }

                }

            }

            return null;
        }

        public bool hasPickup()
        {
            return _hasPickup;
        }




    }
}
