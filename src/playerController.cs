/*
 * Reads each frame's input from a Rewired player, or from ETCInput in virtual-joystick mode, and
 * drives the attached `player` component with it. Update stores axes and buttons in public fields
 * and records stick directions and attack presses in a timed inputSequence list. It matches that
 * list against the character's command list to trigger special attacks or a run, and fires
 * one-shot actions through has* latch flags. FixedUpdate then moves or runs the character from the
 * horizontal, vertical and _startRun values that Update left. A coroutine started and stopped by
 * Update ages out old entries, and hit events from the player component make the gamepad vibrate.
 */
using System;
using Rewired;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using CharController;
using Debug = UnityEngine.Debug;
using Input = UnityEngine.Input;

public class playerController : MonoBehaviour {
	/// <summary>
	/// Rewired action names for menu input; Update reads them into the ui* fields every frame, even
	/// while enable is false.
	/// </summary>
	private static String submit = "UISubmit";
	private static String cancel = "UICancel";
	private static String start = "UIStart";
	private static String tips = "UITips";
	private static String leftStickX = "UIHorizontal";
	private static String leftStickY = "UIVertical";
	/// <summary>
	/// In virtualJoystick mode Update replaces the Rewired axes and buttons with ETCInput values;
	/// on iPhone OnGUI sets this from a toggle.
	/// </summary>
	public enum ControlMode {
		joystick = 0,
		virtualJoystick = 1,
	}
	public ControlMode controlMode = ControlMode.virtualJoystick;
	public InterfaceLibrary useLibrary = InterfaceLibrary.NGUI;
	public enum InterfaceLibrary {
		DaikonForge = 0,
		NGUI = 1,
		uGUI = 2
	}
	
	/// <summary>
	/// Chooses what Action does: "Swordsman" and "Monk" dodge once per press, "Dwarf" starts a
	/// block each frame it is held, and any other name does nothing unless a rescue is possible.
	/// </summary>
	public string selectedCharacter = "Swordsman";
	public string joystickID = "leftStick";

	// agent input data
	[SerializeField]
	public Player playerInput;
	public player clsPlayer = null;
	public Joystick joystick = null;
	/// <summary>
	/// Multiplies virtual-stick axes before they are clamped to [-1, 1]; with 1.5, an input of 0.5
	/// becomes 0.75 and 0.8 becomes 1.2, clamped to 1.
	/// </summary>
	public float joySensitive = 1.5f;
	public bool developerMode = false;
	public bool enable = true;

	public int playerId = 0;
	public int itemSelectedIdx = 0;
	public GameObject objPlayer;
	public GameObject joyPanel = null;
	public string debugStr = string.Empty;
	public float horizontal = 0.0f;
	public float vertical = 0.0f;
	/// <summary>
	/// A horizontal direction is recorded only while vertical stays within ±0.15, and a vertical
	/// one only while horizontal stays within ±0.25, so diagonals are not recorded.
	/// </summary>
	public float inputVOffset = 0.15f;
	public float inputHOffset = 0.25f;
	public float itemGUIOneShotTime = 0.85f;

	/// <summary>
	/// sp1Down, sp2Down, sp3Down and dodgeDown are OR-ed into fire2, fire3, fire4 and Jump each
	/// frame, so either source triggers the action.
	/// </summary>
	public bool attackDown = false;
	public bool dodgeDown = false;
	public bool sp1Down = false;
	public bool sp2Down = false;
	public bool sp3Down = false;

	public bool joystickMode = false;
	public bool hideJoystick = false;
	public bool fire1 = false;
	public bool fire2 = false;
	public bool fire3 = false;
	public bool fire4 = false;
	public bool Action = false;
	public bool Jump = false;
	public bool Pause = false;

	public bool item1 = false;
	public bool item2 = false;
	public bool item3 = false;
	public bool item4 = false;

	public bool debug = false;

	/// <summary>
	/// Timed history of directions and attack presses, newest last; command matching reads it from
	/// the end, and it is cleared whenever a run starts or stops.
	/// </summary>
	public List<InputSequence> inputSequence = new List<InputSequence>();
	public int inputSeqLimit = 10;

	private bool joyConnected = false;
	/// <summary>
	/// Latches set when an action fires and cleared when its button is released, so holding a
	/// button triggers the action once.
	/// </summary>
	public bool hasAttack = false;
	public bool hasDodge = false;
	public bool hasJump = false;
	public bool hasFire2 = false;
	public bool hasFire3 = false;
	public bool hasFire4 = false;
	public bool hasAction = false;

	/// <summary>
	/// Set once a direction is recorded and cleared when the axis returns within ±0.25, so one
	/// stick push adds one entry.
	/// </summary>
	public bool hasMoveHorizontal = false;
	public bool hasMoveVertical = false;

	public float uihorizontal = 0.0f;
	public float uivertical = 0.0f;
	public bool uisubmit = false;
	public bool uicancel = false;
	public bool uistart = false;
	public bool uitips = false;
	
	private int _preItemSelectIdx = 0;
	
	/// <summary>
	/// Handle of the checkCommandList coroutine, or null while it is stopped.
	/// </summary>
	private Coroutine _checkCommandMove;
	/// <summary>
	/// Set by Update while a run command matches and read by FixedUpdate to start the run.
	/// </summary>
	private bool _startRun = false;
	
	public enum DPadH
	{
		left = -1,
		right = 1
	}
    public enum DPadV {
		up = 1,
		down = -1,
    }
	/// <summary>
	/// One recorded key with the Time.time of its recording; checkCommandSequence compares these
	/// times with a command's acceptTime.
	/// </summary>
	[System.Serializable]
	public class InputSequence
	{
		public inputKey key;
		public float time;

		public InputSequence(inputKey k, float t)
		{
			key = k;
			time = t;
		}
	}

	void Awake()
	{
	}
	/// <summary>
	/// These assignments overwrite any Inspector values for the history limit, dead zones and
	/// one-shot time.
	/// </summary>
	void Start()
	{		
		inputSeqLimit = 10;
		inputVOffset = 0.15f;
		inputHOffset = 0.25f;
		itemGUIOneShotTime = 0.85f;
		
		_checkCommandMove = StartCoroutine(checkCommandList());

		if ( ReInput.isReady ) {
			playerInput = ReInput.players.GetPlayer(playerId);

			// Uses the player's own first joystick if it has one; otherwise it asks menuScript for
			// a free one and assigns it to this player and to the system player.
			if ( playerInput.controllers.joystickCount > 0  ) {
				joystick = playerInput.controllers.GetController<Joystick>(playerInput.controllers.Joysticks[0].id);
			} else {
				if ( ReInput.controllers.joystickCount > 0 ) {
					joystick = menuScript.FindAvailableJoystick();
					if ( joystick != null ) {
						playerInput.controllers.AddController<Joystick>(joystick.id, false);

						// add the controller to system player to prevent rewired joystick idle time exception checking
						Player SystemPlayer = ReInput.players.GetSystemPlayer();
						if ( !SystemPlayer.controllers.ContainsController<Joystick>(joystick.id) ) {
							SystemPlayer.controllers.AddController(joystick, false);
						}
					}
				}
			}
		}

		// The hit handler is subscribed only if the component exists here; FixedUpdate can fetch
		// clsPlayer later but does not subscribe.
		if ( objPlayer != null ) {
			clsPlayer = objPlayer.GetComponent<player>();
			if ( clsPlayer != null ) {
				clsPlayer.gotHit += Player_GotHit;
			}
		}
	}

	/// <summary>
	/// Vibration time is at least 0.12 s; a longer hitFreezeTime replaces it, plus 0.12 s when
	/// damage exceeds 0.75. With hitFreezeTime 0.3 and damage 0.9 the timer is 0.42; with
	/// hitFreezeTime 0.1 it stays 0.12 whatever the damage. Returns without vibrating if this
	/// player has no joystick.
	/// </summary>
	void Player_GotHit(CharacterControl charData, AttackData atkData)
	{
		if ( playerInput.controllers.joystickCount > 0 ) {
			if ( joystick == null ) {
				joystick = playerInput.controllers.Joysticks[0];
			}
		} else {
			return;
		}
		
		if ( atkData != null ) {
			float timer = 0.12f;				// minimal vibrate time
			if ( atkData.hitFreezeTime > 0.12f ) {
				timer = atkData.hitFreezeTime;
				
				if ( atkData.damage > 0.75f ) {
					timer += 0.12f;
				}
			}
			
			if ( joystick != null && joystick.supportsVibration ) {
				// The character supplies the strength, capped at 1.0 and used for both motors.
				float vbLev = charData.GetVibrationLevel(atkData);
				if ( vbLev > 1.0f ) {
					vbLev = 1.0f;
				}
				joystick.SetVibration(vbLev, vbLev, timer, timer);
			}
		}
	}
	
	/// <summary>
	/// Fetches the joystick lazily if none is cached, then drives both motors with the same force
	/// and duration.
	/// </summary>
	public void SetControlVibration(float force, float time) {
		if ( joystick == null && playerInput.controllers.joystickCount > 0 ) {
			joystick = playerInput.controllers.GetController(ControllerType.Joystick, playerId) as Joystick;
		}
		
		if ( joystick != null && joystick.supportsVibration ) {
			joystick.SetVibration(force, force, time, time);
		}
	}

	/// <summary>
	/// A run continues only while the stick is held past 0.3 in the facing direction; otherwise
	/// runStop is tried unless a dodge attack is playing. When not running, a pending _startRun
	/// begins the run and clears the history so the same run command cannot match again; otherwise
	/// the character walks.
	/// </summary>
	void FixedUpdate() {
		if ( objPlayer != null && enable ) {
			if ( clsPlayer == null ) {
				clsPlayer = objPlayer.GetComponent<player>();
			}

			if ( clsPlayer ) {
				if ( clsPlayer.isRunning() ) {
					if ( (horizontal > 0.3f && clsPlayer.faceDirection > 0.0f) || (horizontal < -0.3f && clsPlayer.faceDirection < 0.0f) ) {
						clsPlayer.run(horizontal, vertical);
					} else {
						if ( !clsPlayer.isDodgeAttacking() ) {
							if ( clsPlayer.runStop() ) {
								_startRun = false;
								inputSequence = new List<InputSequence>();
							}
						}
					}
				} else {
					if ( _startRun ) {
						clsPlayer.startRun(horizontal, vertical);
						inputSequence = new List<InputSequence>();
					} else {
						clsPlayer.move(horizontal, vertical, false);
					}
				}
			}
		}
	}

	void Update() {
		if ( objPlayer != null ) {
			if ( enable ) {
				if ( enable ) {
					// Ages out history only while entries exist; the coroutine is stopped once the
					// list is empty.
					if ( enable && inputSequence.Count > 0 ) {
						if ( _checkCommandMove == null ) {
							_checkCommandMove = StartCoroutine(checkCommandList());
						}
					} else if ( inputSequence.Count == 0 ) {
						if ( _checkCommandMove != null ) {
							StopCoroutine(_checkCommandMove);
							_checkCommandMove = null;
						}
					}

					// Until a Rewired player is available, the fields keep last frame's values
					// unless virtual mode overwrites them below.
					if ( playerInput != null ) {
						horizontal = playerInput.GetAxis("Horizontal");
						vertical = playerInput.GetAxis("Vertical");

						fire1 = playerInput.GetButton("Attack");
						fire2 = playerInput.GetButton("Throw Item");
						fire3 = playerInput.GetButton("Special Attack");
						fire4 = playerInput.GetButton("Item Menu");
						Jump = playerInput.GetButton("Jump");
						Action = playerInput.GetButton("Action");
						Pause = playerInput.GetButton("Select");

						item1 = playerInput.GetButton("Item1");
						item2 = playerInput.GetButton("Item2");
						item3 = playerInput.GetButton("Item3");
						item4 = playerInput.GetButton("Item4");
					} else if ( ReInput.isReady ) {
						playerInput = ReInput.players.GetPlayer(playerId);
					}

					// Virtual mode replaces the Rewired values instead of combining with them.
					if ( controlMode == ControlMode.virtualJoystick ) {
						horizontal = ETCInput.GetAxis("Horizontal");
						vertical = ETCInput.GetAxis("Vertical");

						fire1 = ETCInput.GetButton("Fire1");
						fire2 = ETCInput.GetButton("Fire2");
						fire3 = ETCInput.GetButton("Fire3");
						fire4 = ETCInput.GetButton("Fire4");
						Jump = ETCInput.GetButton("Jump");
						Action = ETCInput.GetButton("Action");

						horizontal = horizontal * joySensitive;
						horizontal = Mathf.Clamp(horizontal, -1.0f, 1.0f);
						vertical = vertical * joySensitive;
						vertical = Mathf.Clamp(vertical, -1.0f, 1.0f);

						debugStr = string.Format("{0:f}, {1:f}", horizontal, vertical);
					}

					if ( clsPlayer != null ) {
						// Stick item selection works only while the item GUI is open, no direct
						// item button is held and no one-shot display runs. Up gives 0, left 1,
						// down 2 and right 3; later checks win, so up-right at (0.5, 0.5) selects
						// 3.
						if ( clsPlayer.objItemGUI != null && clsPlayer.objItemGUI.activeInHierarchy && !dpadItemSelect() && !clsPlayer.itemGUI.isDisplayingOneShot() ) {
							if ( vertical > 0.3f ) {
								itemSelectedIdx = 0;
							}
                            if (horizontal < -0.3f) {
								itemSelectedIdx = 1;
							}
							if ( vertical < -0.3f ) {
								itemSelectedIdx = 2;
							}
							if ( horizontal > 0.3f ) {
								itemSelectedIdx = 3;
							}
							clsPlayer.itemGUI.selectItem(clsPlayer.characterData.selectItem(itemSelectedIdx));

							// The select sound plays only when the index changes while the
							// item-menu button is held.
							if ( _preItemSelectIdx != itemSelectedIdx && hasFire4 ) {
								clsPlayer.itemGUI.playSelectSound();
							}

							_preItemSelectIdx = itemSelectedIdx;
						}

						// A direct item button selects its slot and shows the GUI briefly, then
						// itemSelectedIdx is reloaded from inventory.selectedItem so both indices
						// follow the inventory.
						if ( item1 ) {
							itemSelectedIdx = 0;
							clsPlayer.itemGUI.selectItem(clsPlayer.characterData.selectItem(itemSelectedIdx));
							
							StartCoroutine(clsPlayer.itemGUI.displayOneShot(itemGUIOneShotTime));
                            itemSelectedIdx = clsPlayer.characterData.inventory.selectedItem;
                            _preItemSelectIdx = itemSelectedIdx;
						}
						if ( item2 ) {
							itemSelectedIdx = 1;
							clsPlayer.itemGUI.selectItem(clsPlayer.characterData.selectItem(itemSelectedIdx));
							
							StartCoroutine(clsPlayer.itemGUI.displayOneShot(itemGUIOneShotTime));
                            itemSelectedIdx = clsPlayer.characterData.inventory.selectedItem;
                            _preItemSelectIdx = itemSelectedIdx;
						}
						if ( item3 ) {
							itemSelectedIdx = 2;
							clsPlayer.itemGUI.selectItem(clsPlayer.characterData.selectItem(itemSelectedIdx));
							
							StartCoroutine(clsPlayer.itemGUI.displayOneShot(itemGUIOneShotTime));
                            itemSelectedIdx = clsPlayer.characterData.inventory.selectedItem;
                            _preItemSelectIdx = itemSelectedIdx;
						}
						if ( item4 ) {
							itemSelectedIdx = 3;
							clsPlayer.itemGUI.selectItem(clsPlayer.characterData.selectItem(itemSelectedIdx));
							
							StartCoroutine(clsPlayer.itemGUI.displayOneShot(itemGUIOneShotTime));
                            itemSelectedIdx = clsPlayer.characterData.inventory.selectedItem;
                            _preItemSelectIdx = itemSelectedIdx;
						}
						
						// move controler
						if ( !hasMoveHorizontal ) {
							// Each push adds one horizontal entry; while it stays pushed, the run
							// command is checked every frame.
							if ( vertical > -inputVOffset && vertical < inputVOffset ) {
								addInputSequence(horizontal, 0);
								hasMoveHorizontal = true;
							}
						} else {
							var runCommand = checkRunCommandsSequences(clsPlayer.characterData.commandList);
							if ( runCommand != null ) {
								_startRun = true;
							} else {
								_startRun = false;
							}
						}
						if ( !hasMoveVertical && horizontal > -inputHOffset && horizontal < inputHOffset ) {
							addInputSequence(0, vertical);
							hasMoveVertical = true;
						}

						if ( horizontal < 0.25 && horizontal > -0.25f ) {
							hasMoveHorizontal = false;
						}

						if ( vertical < 0.25f && vertical > -0.25f ) {
							hasMoveVertical = false;
						}

						// Merges the *Down flags into the button fields before the latches below
						// read them.
						if ( sp1Down || fire2 ) {
							fire2 = true;
						} else {
							fire2 = false;
						}

						if ( sp2Down || fire3 ) {
							fire3 = true;
						} else {
							fire3 = false;
						}
						if ( sp3Down || fire4 ) {
							fire4 = true;
						} else {
							fire4 = false;
						}

						if ( dodgeDown || Jump ) {
							Jump = true;
						} else {
							Jump = false;
						}
						if ( Action ) {
							Action = true;
						} else {
							Action = false;
						}

						// The attack key is recorded before matching so commands ending in an
						// attack can match this press. cmd1Trigger is set when jumping with the
						// stick below -0.3. The first matching non-run command replaces the basic
						// attack.
						if ( fire1 && !clsPlayer.controlIsLock() ) {
							if ( !hasAttack ) {
								addInputSequence(inputKey.attack);		
								if ( clsPlayer.isJumping() && vertical < -0.3 ) {
									clsPlayer.cmd1Trigger = true;
								} else {
									clsPlayer.cmd1Trigger = false;
								}

								specialMoveInput specialAttack = checkAllCommandsSequences(clsPlayer.characterData.commandList);
								if ( specialAttack != null ) {
									clsPlayer.spAttack(specialAttack.spName);
								} else {
									clsPlayer.attack();
								}
							}
							hasAttack = true;
						} else if ( !fire1 && hasAttack ) {
							hasAttack = false;
						}

						if ( Action && !clsPlayer.controlIsLock() ) {
							// rescue(clean chest) or test action
							if ( clsPlayer.inRescueArea && clsPlayer.checkPlayerCanRescue() ) {
								StartCoroutine(clsPlayer.rescue());
								hasDodge = true;
							} else {
								switch ( selectedCharacter ) {
									case "Swordsman":
										if ( !hasDodge ) {
											clsPlayer.dodge(vertical);
											hasDodge = true;
										}
										break;

									case "Dwarf":
										StartCoroutine(clsPlayer.block());
										hasDodge = true;
										break;

									case "Monk":
										if ( !hasDodge ) {
											clsPlayer.dodge(vertical);
											hasDodge = true;
										}
										break;
								}
							}

						} else if ( ((!Jump && hasDodge) || (!Jump && clsPlayer.isBlocking())) ) {
							clsPlayer.blockRelease();
							hasDodge = false;
						} else if ( clsPlayer.isRescuing() ) {
							clsPlayer.stopRescue();
						}

						// One action per Jump press, in priority order: running jump, drop the
						// item while the item GUI shows, reversal when knocked down mid-hit-fly
						// and not falling, otherwise a normal jump.
						if ( Jump && !clsPlayer.controlIsLock() ) {
							if ( !hasJump ) {
								if ( clsPlayer.isRunning() ) {
									clsPlayer.runningJump();
								} else if ( clsPlayer.isShowingItemGUI() ) {
									clsPlayer.dropItem();
								} else if ( clsPlayer.isKnockdown && clsPlayer.isHitFly() && !clsPlayer.isReversal() && !clsPlayer.isFalling ) {
									clsPlayer.Reversal(horizontal);
								} else {
									clsPlayer.jump(horizontal, false);
								}
								hasJump = true;
							}
						} else if ( !Jump && hasJump ) {
							hasJump = false;
						}

						// Throws one item per press.
						if ( (fire2 ) && !clsPlayer.controlIsLock() ) {
							if ( !hasFire2 ) {
								clsPlayer.throwItem();
								hasFire2 = true;
							}
						} else if ( !fire2 && hasFire2 ) {
							hasFire2 = false;
						}

						// Fires the character's ultra attack by its name from characterData, once
						// per press.
						if ( fire3 && !clsPlayer.controlIsLock() ) {
							if ( !hasFire3 ) {
								clsPlayer.spAttack(clsPlayer.characterData.ultraAttackName);

								hasFire3 = true;
							}
						} else if ( !fire3 && hasFire3 ) {
							hasFire3 = false;
						}
							

						// special item menu
						if ( fire4 && !clsPlayer.controlIsLock() ) {
							// show GUI
							if ( clsPlayer.loadItemGUI ) {
								// Holding the menu button shows the item GUI; the show sound plays
								// only on the first frame of the hold.
								clsPlayer.objItemGUI.SetActive(true);
								
								if ( !hasFire4 ) {
									clsPlayer.itemGUI.playShowMenuSound();
								}
							}
							hasFire4 = true;
						} else if ( !fire4 && hasFire4 ) {
							// hide GUI
							if ( clsPlayer.loadItemGUI ) {
								// Releasing plays the close sound but leaves the GUI active; a
								// later frame with no menu or item button held hides it once any
								// one-shot display ends.
								clsPlayer.itemGUI.playCloseMenuSound();
							}
							hasFire4 = false;
						} else if ( !fire4 && !item1 && !item2 && !item3 && !item4 ) {
							// item menu (DPad item selecting) time up 
							if ( clsPlayer.loadItemGUI && clsPlayer.objItemGUI.activeInHierarchy && !clsPlayer.itemGUI.isDisplayingOneShot() ) {
								clsPlayer.objItemGUI.SetActive(false);
							}
						}

					}
				}
			}

			// update UI input
			if ( playerInput != null ) {
				uihorizontal = playerInput.GetAxis(leftStickX);
				uivertical = playerInput.GetAxis(leftStickY);
				uisubmit = playerInput.GetButton(submit);
				uicancel = playerInput.GetButton(cancel);
				uistart = playerInput.GetButton(start);
				uitips = playerInput.GetButton(tips);
			}

			// Space toggles Time.timeScale between 0 and 1, pausing or resuming the game.
			if ( developerMode ) {
				if ( Input.GetKeyUp(KeyCode.Space) ) {
					if ( Time.timeScale >= 1.0f ) {
						Time.timeScale = 0.0f;
					} else {
						Time.timeScale = 1.0f;
					}
				}
			}

		}
	}

	/// <summary>
	/// Only on iPhone: each GUI event reads the chkJoystick toggle; checked selects joystick mode
	/// and hides joyPanel, unchecked selects virtual mode and shows the panel unless hideJoystick
	/// is set. The panel and mode change only if joyPanel is assigned.
	/// </summary>
	void OnGUI() {
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			if ( useLibrary == InterfaceLibrary.NGUI ) {
				GameObject chkJoystick = GameObject.Find("chkJoystick");
				if ( chkJoystick ) {
					UIToggle boxStick = chkJoystick.GetComponent<UIToggle>();
					joystickMode = boxStick.value;
				}
			} else {
				GameObject chkJoystick = GameObject.Find("chkJoystick");
				if ( chkJoystick ) {
					UnityEngine.UI.Toggle boxStick = chkJoystick.GetComponent<UnityEngine.UI.Toggle>();
					joystickMode = boxStick.isOn;
				}
			}
		
			if ( joyPanel ) {
				if ( joystickMode ) {
					controlMode = ControlMode.joystick;
					joyPanel.SetActive(false);
				} else {
					controlMode = ControlMode.virtualJoystick;
					if ( !hideJoystick ) {
						joyPanel.SetActive(true);
					} else {
						joyPanel.SetActive(false);
					}
				}
			}
		}
		
		// Draws joystick counts and the recorded keys in a 300×50 label near the bottom-left
		// corner.
		if ( debug ) {
			Rect labelPos = new Rect(0, 0, 300, 50);
			Vector3 posBase = new Vector2(0.0f, 0.0f);
			labelPos.x = posBase.x + 5;
			labelPos.y = Screen.height - posBase.y - labelPos.height - 60;
			string str = string.Empty;
			str = "Joystick count: " + ReInput.controllers.joystickCount + " Player" + playerId +" joystick count:" + playerInput.controllers.joystickCount + "\n;";
			foreach ( var seq in inputSequence ) {
				str += seq.key.ToString() + ", ";
			}
			GUI.Label(labelPos, str);			
		}
	}

	/// <summary>
	/// Every 1.5 s drops the oldest entry, then trims from the front down to inputSeqLimit; 13
	/// entries become 12, then 10. The loop ends once enable is false.
	/// </summary>
	IEnumerator checkCommandList() {
		var wait = new WaitForSeconds(1.5f);
		while ( enable ) {
			yield return wait;
			if ( inputSequence.Count > 0 ) {
				inputSequence.Remove(inputSequence[0]);
			}

			if ( inputSequence.Count > inputSeqLimit ) {
				int removeCount = inputSequence.Count - inputSeqLimit;
				for ( int i = 0; i < removeCount; i++ ) {
					inputSequence.Remove(inputSequence[0]);
				}
			}
		}
	}

	/// <summary>
	/// Uses a 0.3 threshold and checks vertical last, so (0.5, -0.4) records down; input within
	/// ±0.3 on both axes records nothing.
	/// </summary>
	public void addInputSequence(float h, float v) {
		inputKey submitKey = inputKey.nil;
		if ( h > 0.3f ) {
			submitKey = inputKey.right;
		}
		if ( h < -0.3f ) {
			submitKey = inputKey.left;
		}
		if ( v > 0.3f ) {
			submitKey = inputKey.up;
		}
		if ( v < -0.3f ) {
			submitKey = inputKey.down;
		}

		if ( submitKey != inputKey.nil ) {
			inputSequence.Add(new InputSequence(submitKey, Time.time));
		}
	}

	/// <summary>
	/// Records the key unfiltered, timestamped with Time.time.
	/// </summary>
	public void addInputSequence(inputKey key) {
		inputSequence.Add(new InputSequence(key, Time.time));
	}

	/// <summary>
	/// Returns the first matching non-"run" command in list order, or null.
	/// </summary>
	public specialMoveInput checkAllCommandsSequences(List<specialMoveInput> commandList) {
		foreach ( var command in commandList ) {
			if ( command.spName != "run" ) {	
				if ( checkCommandSequence(command) ) {
					return command;
				}
			}
		}

		return null;
	}
	
	public specialMoveInput checkRunCommandsSequences(List<specialMoveInput> commandList) {
		foreach ( var command in commandList ) {
			if ( command.spName == "run" ) {	
				if ( checkCommandSequence(command) ) {
					return command;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Walks the history from newest to oldest, matching the command's keys from last to first. The
	/// first match of the final key fixes curSeqCount and lastTime. A mismatch fails once it lies
	/// more than faultAcceptRate below curSeqCount, and the walk also fails below Count minus
	/// (command length plus faultAcceptRate). On a full match, the gap between the final and first
	/// matched keys must be under acceptTime. Single-key commands never match. With [down, right,
	/// attack] and faultAcceptRate 1, history [down, up, right, attack] fails at up, since 1 &lt; 3
	/// - 1.
	/// </summary>
	public bool checkCommandSequence(specialMoveInput command) {
		if ( inputSequence.Count < command.command.Count ) {
			return false;
		}
		
		int curSeqCount = inputSequence.Count - 1;
		int comSeqCount = command.command.Count - 1;
		float lastTime = 0.0f;

		// down forward, punch pattern ... down down punch or down down down punch
		if ( comSeqCount > 0 ) {
			for ( int i = inputSequence.Count - 1; i >= 0; i-- ) {
				if ( inputSequence[i].key == command.command[comSeqCount].commandKey ) {
					// cache the last time for matching command time
					if ( comSeqCount == command.command.Count - 1 ) {
						curSeqCount = i;
						lastTime = inputSequence[i].time;
					}
					
					comSeqCount--;

					// match all the words
					if ( comSeqCount < 0 ) {
						if ( (lastTime - inputSequence[i].time) < command.acceptTime ) {
							return true;
						} else {
							return false;
						}
					} 
				} else {
					if ( i < (curSeqCount - command.faultAcceptRate) ) {
						return false;
					}
				}

				if ( i < (inputSequence.Count - (command.command.Count + command.faultAcceptRate)) ) {
					return false;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Maps a key to its input name; keys not listed return an empty string.
	/// </summary>
	public string inputConverter(inputKey key) {
		switch ( key ) {
			case inputKey.attack:
				return "Fire1";				
			case inputKey.jump:
				return "Jump";
			case inputKey.sp1:
				return "Fire4";
			case inputKey.left:
			case inputKey.right:
				return "Horizontal";				
			case inputKey.up:
			case inputKey.down:
				return "Vertical";				
		}

		return string.Empty;
	}

	/// <summary>
	/// Reverse mapping; its dead zones, 0.32 horizontal and 0.35 vertical, differ from the 0.3 used
	/// by addInputSequence.
	/// </summary>
	public inputKey inputConverter(string key, float value = 0.0f) {
		switch ( key ) {
			case "Fire1":
				return inputKey.attack;
			case "Jump":
				return inputKey.jump;
			case "Fire4":
				return inputKey.sp1;
			case "Horizontal":
				if ( value < -0.32f ) {
					return inputKey.left;
				} else if ( value > 0.32f ) {
					return inputKey.right;
				} else {
					return inputKey.nil;
				}
			case "Vertical":
				if ( value < -0.35f )  {
					return inputKey.down;
				} else if ( value > 0.35f ) {
					return inputKey.up;
				} else {
					return inputKey.nil;
				}
		}

		return inputKey.nil;
	}

	/// <summary>
	/// True while any direct item button is held.
	/// </summary>
	public bool dpadItemSelect() {
		if ( !item1 && !item2 && !item3 && !item4 ) {
			return false;
		}

		return true;
	}

	public void GetPlayer() {
		if ( ReInput.isReady ) {
			playerInput = ReInput.players.GetPlayer(playerId);
		}
	}

	/// <summary>
	/// Also sets hideJoystick so OnGUI keeps the panel hidden in virtual mode.
	/// </summary>
	public void forceHideJoystick() {
		hideJoystick = true;
		if ( joyPanel != null ) {
			joyPanel.SetActive(false);
		}
	}

	public void showJoystick() {
		hideJoystick = false;
		if ( joyPanel != null ) {
			joyPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Every 5 s polls Unity's joystick names, logs when the count changes between zero and
	/// non-zero, and logs the count on every pass.
	/// </summary>
	IEnumerator checkForControllers() {
		while ( true ) {
			string[] controllers = Input.GetJoystickNames();            
			if ( !joyConnected && controllers.Length > 0 ) {
				joyConnected = true;
				Debug.Log("Joystick Connected.");
			}
            else if ( joyConnected && controllers.Length == 0 )
            {
                joyConnected = false;
                Debug.Log("Joystick Disconnected");
            }
			Debug.Log("Checking controller .." + controllers.Length);

            yield return new WaitForSeconds(5);
        }
	}

}
