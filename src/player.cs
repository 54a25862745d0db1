/*
 * Drives a player character on top of MainControl. It fills in fixed stats and attack data,
 * creates an item-selection GUI and a charge bar as children, and sends attack input either into
 * picking up a nearby item or into the base attack. Each inventory entry is mirrored by a child
 * prefab kept in gotItems. refreshItemsPrefab rebuilds that set after inventory changes, and
 * findItemCollider searches it. A throw goes throwItem, then the startThrowItemCharge coroutine
 * filling the bar, then a sprite frame event named throwItem that spawns the projectile and uses
 * up one item. startRun opens a short forced-run window that FixedUpdate keeps feeding into run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CharController;
using SpriteFactory;
using UnityEngine.UI;
using Rewired;

/// <summary>
/// Implements RangeDetector; isRangeDetector answers false for every name.
/// </summary>
public class player : MainControl, RangeDetector {

#region == PUBLIC Variables ==
	public bool useKinematicOnFloor = false;
	public bool inRescueArea = false;
	public bool inItemArea = false;
	public bool loadItemGUI = true;
	public int playerId = 0;
	/// <summary>
	/// Compared against a squared distance in checkItemInRange, so 4.15 reaches about 2.04 units.
	/// </summary>
	public float getItemRange = 4.15f;
	/// <summary>
	/// Seconds of forced running after startRun; FixedUpdate counts _runningTime down from this
	/// value.
	/// </summary>
	public float startRunningTime = 0.5f;
	public Vector3 movePos;
	/// <summary>
	/// Multiplies the ground velocity in move; Start overwrites it with 50.
	/// </summary>
	public float moveSpeedOffset = 2.0f;
	public string inputMethod = "virtual";
	public GameObject objItemGUI;
	public GameObject chargeBar;
	public itemSelectGUI itemGUI;
	public Vector3 itemGUIOffset = Vector3.zero;
	public Vector3 chargeBarOffset = Vector3.zero;
#endregion

#region == PRIVATE Variables ==
	/// <summary>
	/// Read through controlIsLock; getUp clears it through unlockControl after a short delay.
	/// </summary>
	private bool _lockControl = false;
	private bool _isStartRunning = false;
	/// <summary>
	/// Holds -1, 0 or 1, set from the sign of horizontal input in startRun and run; runStop uses it
	/// to aim the stopping velocity.
	/// </summary>
	private float _runningDirection = 0;
	private float _runningTime = 0;
#endregion

#region == Setup Functions ==
	/// <summary>
	/// Writes fixed base stats every time it runs, but builds the attack list only while that list
	/// is empty, so existing entries are kept.
	/// </summary>
	public void CreateData ()
	{
		
		print ("Started. maxCombo="+maxCombo);
		
		totalHitCountTime = 4.0f;
		
		characterData.level = 0;
		characterData.hp = 87;
		characterData.maxHp = 87;
		characterData.sp = 80;
		characterData.maxSp = 80;
		characterData.spRecovery = 2;
		characterData.next = 50;
		characterData.STR = 10;
		characterData.DEF = 0;
		characterData.DEX = 0;
		characterData.speed = 4.3f;
		characterData.dodgeSpeed = 3;
		characterData.dodgeSoundVol = 2.0f;
		
		characterData.dodgeSoundIdx = 6;
		characterData.dodgeDustIdx = 4;
		characterData.dodgeDistant = new Vector3(3.2f,0,0);
		characterData.dodgeDustPos = new Vector3(0.0f,-1.1f,0);
		characterData.hitParticleIdx = 0;
		characterData.spCastSoundIdx = 7;
		characterData.spCastParticleIdx = 1;
	
		characterData.targetTags = new string[] {"enemy","boss","breakable"};
		
		// Entries go in at indices 0 to 3 for the four combo attacks and 4 for the dodge attack;
		// the index-based tuning below relies on this order.
		if(characterData.attackDatas.Count == 0)
		{
			//Attack Data ==========================================================================================
			characterData.attackDatas.Add(new AttackData ("attack1",0.1f,-1,new Vector3[] {new Vector3(-0.2f,0.9f,0.0f)},true));
			characterData.attackDatas.Add(new AttackData ("attack2",0.1f,-1,new Vector3[] {new Vector3(-0.2f,0.9f,0.0f)},true));
			characterData.attackDatas.Add(new AttackData ("attack3",0.2f,-1,new Vector3[] {new Vector3(-0.1f,-0.1f,0.0f)},true));
			characterData.attackDatas.Add(new AttackData ("attack4",0.35f,-1,new Vector3[] {new Vector3(-0.3f,1.1f,0.0f)},true));
			// Only the fourth combo hit knocks down, with a launch force scaled by 6 on the ground
			// and a weaker one in the air.
			characterData.attackDatas[3].hitDown = true;
			characterData.attackDatas[3].attackForce = new Vector3[] {new Vector3(1.0f,1.85f,0.0f)*6};
			characterData.attackDatas[3].attackForceAir = new Vector3[] {new Vector3(0.75f,1.2f,0.0f)*6};
			
			characterData.recoverySpriteName = new string[] { "hit1","hit2","hitfly","down","getup"}; //参与挨打的动作名称
			characterData.unAttackSpriteName = new string[]{"down"}; //不会产生攻击判定的名称
			
			characterData.attackAreaName = new string[]{"hit"};

			characterData.attackDatas[0].shakeCamWhenHit = false;
			characterData.attackDatas[1].shakeCamWhenHit = false;
			characterData.attackDatas[2].shakeCamWhenHit = true;
			characterData.attackDatas[3].shakeCamWhenHit = true;

			characterData.attackDatas[0].damage = 0.3f;
			characterData.attackDatas[1].damage = 0.3f;
			characterData.attackDatas[2].damage = 0.5f;
			characterData.attackDatas[3].damage = 1f;
			
			characterData.attackDatas[0].damageAir = 0.15f;
			characterData.attackDatas[1].damageAir = 0.15f;
			characterData.attackDatas[2].damageAir = 0.35f;
			characterData.attackDatas[3].damageAir = 0.7f;
			
			characterData.attackDatas[0].castSoundIdx = new int[]{0};
			characterData.attackDatas[0].hitSoundIdx = new int[]{1};
			
			characterData.attackDatas[1].castSoundIdx = new int[]{0};
			characterData.attackDatas[1].hitSoundIdx = new int[]{1};
			
			characterData.attackDatas[2].castSoundIdx = new int[]{0};
			characterData.attackDatas[2].hitSoundIdx = new int[]{1};
			
			// The cast sound is picked at random from the listed indices.
			characterData.attackDatas[3].castSoundIdx = new int[]{2,8}; //2，8 两个文件随机选一个
			characterData.attackDatas[3].hitSoundIdx = new int[]{3};
						
			characterData.attackDatas[2].antiForceFreezeTime = 0.2f;
			characterData.attackDatas[2].knockBackPower = 15;
				
			characterData.attackDatas[3].antiForceFreezeTime = 0.35f;
			characterData.attackDatas[3].knockBackPower = 25;
			
			// Four combo entries come before the dodge attack, so it lands at index 4, matching
			// this value.
			characterData.dodgeAttackIdx = 4;
			// Built without the trailing true argument that the combo entries pass.
			characterData.attackDatas.Add(new AttackData ("dodge-attack",0.3f,-1,new Vector3[] {new Vector3(-0.3f,0.7f,0.0f)}));
			
			// The dodge attack pushes mainly forward and moves the attacker along +x at speed 10
			// while it plays.
			characterData.attackDatas[4].attackForce = new Vector3[] {new Vector3(2.8f,0.6f,0.0f)*6};
			characterData.attackDatas[4].attackForceAir = new Vector3[] {new Vector3(2.5f,0.3f,0.0f)*6};
			characterData.attackDatas[4].attackForceBlock = new Vector3[] {new Vector3(3.7f,0.0f,0.0f)};
			characterData.attackDatas[4].move = new Vector3 (1,0,0);
			characterData.attackDatas[4].moveSpeed = 10;

			characterData.attackDatas[4].hitDown =true;
			characterData.attackDatas[4].shakeCamWhenHit = true;
			characterData.attackDatas[4].emitDust = true;
			
			characterData.attackDatas[4].edgeBouncing = false;
			characterData.attackDatas[4].edgeBounceTime = 1.0f;
			
			characterData.attackDatas[4].damage = 0.6f;
			characterData.attackDatas[4].damageAir = 0.4f;
						
			characterData.attackDatas[4].castSoundIdx = new int[]{2};
			characterData.attackDatas[4].hitSoundIdx = new int[]{3};
			
			characterData.attackDatas[4].knockBackPower = 30;
			characterData.attackDatas[4].antiForceFreezeTime = 0.35f;
		}
		characterData.saveMode = SaveFileMode.text;
	}
#endregion

	/// <summary>
	/// These assignments overwrite any Inspector values for the same fields on every start.
	/// </summary>
	public override void Start() {
		GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
		useKinematicOnFloor = false;
		canInvincible = true;
		loadItemGUI = true;
		invincibleTime = 3.0f;
		moveSpeedOffset = 50;

		if(loadItemGUI)
		{
			// The GUI is loaded from Resources and parented to the player so it follows it; it
			// stays hidden until shown elsewhere.
			objItemGUI = Instantiate(Resources.Load("UI/ItemSelectGUI")) as GameObject;
			itemGUIOffset = new Vector3(-0.35f, 1.6f, -0.1f);
			objItemGUI.transform.position = gameObject.transform.position + itemGUIOffset;
			objItemGUI.transform.parent = gameObject.transform;
			objItemGUI.GetComponent<itemSelectGUI>().soundSource = audioSource;
			objItemGUI.SetActive(false);
			itemGUI = objItemGUI.GetComponent<itemSelectGUI>();
		}
		// The charge bar starts hidden; OnGUI shows it only while isThrowingItem is true.
		chargeBar = Instantiate(Resources.Load("UI/chargeBar")) as GameObject;
		chargeBarOffset = new Vector3(0, 0, 0);
		chargeBar.transform.position = gameObject.transform.position + chargeBarOffset;
		chargeBar.transform.parent = gameObject.transform;
		chargeBar.SetActive(false);

		// CreateData runs before base.Start and createPool, so base setup sees the filled
		// characterData.
		CreateData();
		base.Start();
		
		createPool();

		// refreshItemsPrefab iterates itemsList, so a null list is replaced by an empty one first.
		if(characterData.inventory.itemsList == null) 
			characterData.inventory.itemsList = new List<ItemInfo>();
		refreshItemsPrefab();
		if (loadItemGUI) itemGUI.refreshInventoryGUI (characterData.inventory,gotItems); 
	}

	/// <summary>
	/// During the forced-run window each physics step calls run with the facing direction. Example:
	/// 0.5 s at a 0.02 s step gives about 25 calls before the time goes negative and the window
	/// closes.
	/// </summary>
	public override void FixedUpdate() {
				if(_isStartRunning)
				{
					if(_runningTime >= 0)
					{
						run(faceDirection,0);
						_runningTime -= Time.deltaTime;
					}
					else {
						_isStartRunning = false;
					}
				}

				base.FixedUpdate();
	}

	public override void Update() {
		// The sprite component is fetched lazily in case it was not assigned before the first
		// Update.
		if(animator == null) {
			animator = GetComponent<SpriteFactory.Sprite>();
		}
		base.Update();
	}

	public override void OnGUI() {
		if(isThrowingItem()) {
			if(chargeBar != null) chargeBar.SetActive(true);
		} else {
			if(chargeBar != null) chargeBar.SetActive(false);
		}
	}
	
	/// <summary>
	/// Does nothing unless grounded, jumping or dodging. Item pickup is tried only when grounded,
	/// not recovering and in the stand or walking animation; every other case, including no item in
	/// range or a full slot, falls back to base.attack.
	/// </summary>
	public override void attack() {
		if(grounded || isJumping() || isDodging()) {
			if(grounded && !isRecoverying()) {
				if(animator.IsAnimationPlaying("stand") || animator.IsAnimationPlaying("walking")) {
					ItemInfo drop_item;
					GameObject loop_item = checkItemInRange(getItemRange);
					if(loop_item != null) {
						itemBase itemDatabase = loop_item.GetComponent<itemBase>();
						if(itemDatabase != null) {
							if(!characterData.checkItemIsFull(itemDatabase.baseData.name)) {
								// With an empty inventory the selection is reset to slot 0 before
								// the new item arrives.
								if (characterData.checkInventoryIsEmpty()) {
									characterData.inventory.selectedItem = 0;
								}
								// PickUp may hand back an ItemInfo. When it does, a matching
								// prefab from the stage item list is spawned at the player and
								// tossed backward.
								drop_item = itemDatabase.PickUp(this.gameObject);
								refreshItemsPrefab(loop_item);
								
								Inventory Inventory = characterData.inventory;
								// Keeps selectedItem inside the list and moves it to a stocked
								// item if the current slot is empty.
								if(Inventory.selectedItem >= Inventory.itemsList.Count) {
									Inventory.selectedItem = 0;
								}
								if(Inventory.itemsList.Count > 0 && Inventory.itemsList[Inventory.selectedItem].qty <= 0) {
									Inventory.selectedItem = characterData.findInStockItem();
								}
								itemGUI.refreshPanel(0.25f);

								if(drop_item != null) {
									Debug.Log("Instantiate the item to drop. "+drop_item.itemName);
									GameObject createObject = StageControl.mainStageControl.instance.itemList.Find(finditem => finditem.name == drop_item.itemName);
									if(createObject != null) {
										GameObject go = (GameObject)GameObject.Instantiate(createObject);
										if(go != null) {
											itemBase gitemData = go.GetComponent<itemBase>();
											Rigidbody gItemRigidbody = go.GetComponent<Rigidbody>();
											gitemData.baseData = drop_item;
											go.transform.position = transform.position;
											gItemRigidbody.WakeUp();
											// VelocityChange ignores mass: the dropped item gets
											// 1.75 opposite to faceDirection along x and 5 upward.
											gItemRigidbody.AddForce(1.75f*-faceDirection,5,0,ForceMode.VelocityChange);
										}
									} else {
										Debug.LogError("Instantiate item '"+drop_item.itemName+"' is null. ");
									}
								}
								// Zeroing velocity stops any slide while the getItem animation
								// plays.
								if(Rigidbody && grounded) Rigidbody.velocity = Vector3.zero;
								animator.Play("getItem");
								refreshItemsPrefab();
							} else {
								base.attack();
							}
						} else {
							base.attack();
						}
					} else {
						base.attack();
					}
				} else {
					base.attack();
				}
			} else {
				base.attack();
			}
		}
	}
	
	/// <summary>
	/// A call with no arguments binds to this overload, which forwards -1 to mean the selected
	/// slot.
	/// </summary>
	public void dropItem()
	{
		dropItem(-1);
	}
	public void dropItem(int idx = -1)
	{
		if(idx == -1) idx = characterData.inventory.selectedItem;
		if(characterData.inventory.itemsList.Count > 0) {
			ItemInfo itemInfo = characterData.inventory.itemsList[idx];
			// The whole stack moves to the spawned object, and the slot's qty is set to 0 while
			// the slot stays in the list.
			if(itemInfo.itemName != string.Empty && itemInfo.qty > 0) {
				
				// Loads from the items folder, while refreshItemsPrefab loads its child prefabs
				// from AttackItem.
				GameObject attackItem = Instantiate(Resources.Load ("items/"+itemInfo.itemName)) as GameObject;
				
				itemBase itemInst = attackItem.GetComponent<itemBase>();
				
				if(itemInst)
				{
					itemInst.baseData.qty = itemInfo.qty;
					attackItem.transform.position = transform.position;
					attackItem.GetComponent<Rigidbody>().WakeUp();
					attackItem.GetComponent<Rigidbody>().AddForce(1.75f*-faceDirection,5,0,ForceMode.VelocityChange);
					characterData.inventory.itemsList[idx].qty = 0;
					itemGUI.refreshInventoryGUI (characterData.inventory,gotItems); 
				}
			}
		}
	}

	/// <summary>
	/// Starts the forced run only when the input sign equals faceDirection. Zero input gives a
	/// direction of 0, which never matches the values 1 and -1 that move assigns.
	/// </summary>
	public void startRun(float h, float v)
	{
		if (h > 0)
		{
			_runningDirection = 1;
		}
		else if (h < 0)
		{
			_runningDirection = -1;
		}
		else
		{
			_runningDirection = 0;
		}
		
		if (_runningDirection == faceDirection)
		{
			run(h, v);
			_isStartRunning = true;
			_runningTime = startRunningTime;
		}
	}

	public bool isStartRun() {
		return _isStartRunning;
	}

	/// <summary>
	/// Destroys every child prefab in gotItems, then creates one child per named inventory entry,
	/// keyed by that name. A newItem argument only forces the rebuild and GUI refresh when the list
	/// is empty.
	/// </summary>
	public virtual void refreshItemsPrefab(GameObject newItem = null)
	{
		if (gotItems.Count > 0) {
			foreach (var go in gotItems.Values) {
				Destroy(go);
			}
			gotItems.Clear ();
		}
		if(characterData.inventory.itemsList.Count > 0 || newItem != null)
		{
			gotItems = new Dictionary<string, GameObject>();
			foreach(ItemInfo itemInfo in characterData.inventory.itemsList) {
				if(itemInfo.name != null) {
					GameObject attackItem = Instantiate(Resources.Load ("AttackItem/"+itemInfo.name)) as GameObject;
					attackItem.name = itemInfo.name;
					attackItem.transform.position = gameObject.transform.position;
					attackItem.transform.SetParent(gameObject.transform);
					// Dictionary.Add throws on a repeated key, so two entries with the same name
					// cannot both be mirrored.
					gotItems.Add(itemInfo.name,attackItem);
					Debug.Log("Refresh items prefab list. "+gotItems.ToString());
				}
			}
			itemGUI.refreshInventoryGUI (characterData.inventory,gotItems);
		}
	}
	
	public override void spAttack(string spName) {
		base.spAttack(spName);
	}
	
	public override void spAttack(string spName,float t) {		
		base.spAttack(spName,t);
	}
	
	/// <summary>
	/// Kinematic is switched off first so the physics-driven jump and dodge in the base class can
	/// move the body.
	/// </summary>
	public override void jump() {
		Rigidbody.isKinematic = false;
		base.jump();
	}
	
	public override void dodge()
	{
		Rigidbody.isKinematic = false;
		base.dodge();
	}

	public override void dodge(float z)
	{
		Rigidbody.isKinematic = false;
		base.dodge(z);
	}
	
	/// <summary>
	/// Only a living character gets up; control is released 0.1 s after the base getUp.
	/// </summary>
	public override void getUp() {
		if(characterData.hp > 0) {
			base.getUp();
			StartCoroutine(unlockControl(0.1f));
		}
	}

	public override void hitDown() {
		base.hitDown();
	}
	
	public bool controlIsLock() {
		// A time scale of 0.1 or less, such as a pause, counts as locked whatever _lockControl
		// holds.
		if(Time.timeScale <= 0.1) return true;
		return _lockControl;
	}
	
	/// <summary>
	/// Holds the lock for t seconds, then releases it.
	/// </summary>
	private IEnumerator lockControl(float t) {
		_lockControl = true;
		yield return new WaitForSeconds(t);
	    _lockControl = false;
	}
	
	private IEnumerator unlockControl(float t = 0f) {
		yield return new WaitForSeconds(t);
	    _lockControl = false;
	}
	
	/// <summary>
	/// Runs only when not recovering and not dodge-attacking, or during an SP attack that allows
	/// cancelling. If no energy can be paid for this step, the run ends unless the forced-run
	/// window is open.
	/// </summary>
	public void run(float h, float v) {
		if((!isRecoverying() && !isDodgeAttacking()) || (isSPAttacking() && spCancel))
		{
			if (characterData.costEPPerSecs(characterData.runCostEP))
			{
				// Input is turned into a run speed: zero input becomes faceDirection times
				// runSpeed only during the forced window, and any other value becomes plus or
				// minus runSpeed. Example: h = 0.4 with runSpeed 2 gives 2.
				if (h == 0)
				{
					if (_isStartRunning) h = faceDirection * characterData.runSpeed;
				}
				else if (h > 0)
				{
					_runningDirection = 1;
					h = 1 * characterData.runSpeed;
				}
				else if (h <= 0)
				{
					_runningDirection = -1;
					h = -1 * characterData.runSpeed;
				}

				// Movement goes through only while the running direction equals faceDirection;
				// move then plays the run animation instead of walking.
				if (_runningDirection == faceDirection)
				{
					move(h, v, true);
				}
			}
			else
			{
				if (!_isStartRunning) runStop();
			}
		}
	}

	/// <summary>
	/// Refused during the forced-run window. Otherwise it plays runStop and leaves only an x
	/// velocity of runEndVelocity in the last running direction.
	/// </summary>
	public bool runStop() {
		if(isRunning() && !isRecoverying() && !isStartRun()) {
			animator.Play("runStop");
			GetComponent<Rigidbody>().velocity = new Vector3(_runningDirection*characterData.runEndVelocity,0,0);
			_isStartRunning = false;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Ignored during any attack, recovery, SP attack, dodge, block, blocked hit or rescue. On the
	/// ground input sets the velocity directly; in the air it only applies braking force.
	/// </summary>
	public void move(float horizontal, float vertical, bool isRun = false) {
		if(!isAttacking()
			&& !isRecoverying()
			&& !isSPAttacking()
			&& !isDodging()
			&& !isBlocking()
			&& !isBlockingHit()
			&& !isRescuing()) {
			//input
			if(horizontal != 0 || vertical != 0) {
				// FlipX is called only when the facing actually changes, so repeated input in one
				// direction does not flip the sprite back and forth.
				if(horizontal != 0 && !isReversal()) {
					if(defaultFaceDirection == ImageFaceDirection.DirectionLeft) {
						if(horizontal > 0) {
							if(faceDirection < 0) {
								animator.FlipX();
							}
							faceDirection = 1;
						} else {
							if(faceDirection > 0) {
								animator.FlipX();
							}
							faceDirection = -1;
						}
					} else {
						// For sprites drawn facing right, a negative input sets faceDirection to 1,
						// so facing is the mirror of the left-facing case.
						if(horizontal < 0) {
							if(faceDirection < 0) {
								animator.FlipX();
							}
							faceDirection = 1;
						} else {
							if(faceDirection > 0) {
								animator.FlipX();
							}
							faceDirection = -1;
						}
					}
				}
				
				if(!isJumping() && grounded) {
					if(grounded) {
						if(!isRun)
							animator.Play("walking");
						else
							animator.Play("run");
					}
					float dbX = transform.Find("body").GetComponent<BoxCollider>().size.x;
					float dbZ = transform.Find("body").GetComponent<BoxCollider>().size.z;
					movePos = Vector3.zero;
					// Velocity follows the camera's right and forward axes, flattened to y = 0.
					// Example: horizontal 1, speed 4.3, offset 50, deltaTime 0.016 gives 3.44
					// along the camera's right.
					movePos += horizontal * Camera.main.transform.right * 
						Time.deltaTime * characterData.speed * moveSpeedOffset;
					movePos += vertical * Camera.main.transform.forward * 
						Time.deltaTime * characterData.speed * characterData.speedZ * moveSpeedOffset;
					movePos = new Vector3(movePos.x,0,movePos.z);
					
					// Inputs within ±0.31 on both axes count as a dead zone and give zero
					// velocity.
					if(horizontal < 0.31f && horizontal > -0.31f && vertical < 0.31f && vertical > -0.31f)
					{
						movePos = Vector3.zero;
					}
					// Setting velocity directly ends any running lerp, so the two do not fight
					// over position.
					Rigidbody.velocity = movePos;
					if(isLerp()) {
						stopLerp();
					}
				}
				else if(isJumping() || isJumpAttacking())
				{
					float dirX = 2.0f;
					
					{
					// In the air, input against the current x velocity adds an opposing force
					// scaled by dirX. Example: vx = -3, horizontal = 1 gives +6 along x; vx = 3,
					// horizontal = -1 gives -6.
					if(Rigidbody.velocity.x < 0 && horizontal > 0)
					Rigidbody.AddForce(Rigidbody.velocity.x*-(horizontal*dirX),0.0f,0);
					
					if(Rigidbody.velocity.x > 0 && horizontal < 0)
					Rigidbody.AddForce(Rigidbody.velocity.x*(horizontal*dirX),0.0f,0);
					}
				}
			} else {
				if(grounded && !isDodging() && !isJumping() && !isRescuing() && !isReversal())
					animator.Play("stand");
			}
		}
	}

	/// <summary>
	/// Scans every object tagged item, skips moving ones, and compares squared distance with
	/// distance. The first candidate must be un-picked and not full. A closer one replaces it if it
	/// is SINGLE, or if neither is SINGLE and its slot is not full. Returns null when nothing
	/// qualifies.
	/// </summary>
	public GameObject checkItemInRange(float distance) {
		float mdistance = 0;
		GameObject nearestItem = null;
		List<GameObject> itemList = new List<GameObject>();
		itemList = new List<GameObject>(GameObject.FindGameObjectsWithTag("item"));
		if(itemList != null) {
			foreach(GameObject go in itemList) {
				if(go.GetComponent<Rigidbody>().velocity != Vector3.zero) continue;
				mdistance = (go.transform.position - this.transform.position).sqrMagnitude;
				if(mdistance < distance) {
					itemBase chkItem = go.GetComponent<itemBase>();
					Debug.Log("Item "+go.name+" in range. Distance: "+mdistance.ToString("0.000"));
					if(nearestItem == null) {
						if(!chkItem.hasPickup() && !characterData.checkItemIsFull(go.name))
						{
							nearestItem = go;
						}
					}
					else if(mdistance < (nearestItem.transform.position - this.transform.position).sqrMagnitude && !chkItem.hasPickup()) {
						if(chkItem.itemType == ItemType.SINGLE) {
							nearestItem = go;
						} else if(nearestItem.GetComponent<itemBase>().itemType != ItemType.SINGLE && !characterData.checkItemIsFull(go.name)) {
								nearestItem = go;
						}
					}
				}
			}
			return nearestItem;
		} else
			return null;
	}
	
	public bool isShowingItemGUI() {
		if(objItemGUI != null)
		return objItemGUI.activeInHierarchy;
		return false;
	}

	/// <summary>
	/// Starts a throw only when grounded, idle enough and not already throwing. It fixes the
	/// selection the same way attack does, and charges only if the chosen slot has stock.
	/// </summary>
	public virtual void throwItem()
	{
		if (!isRecoverying() && 
			!isSPAttacking() && 
			!isDodging() && 
			!isBlocking() && 
			!isBlockingHit() && 
			!isJumping() && 
			!isRescuing() && 
			grounded && !isThrowingItem()) {
			Inventory Inventory = characterData.inventory;
			if (Inventory.itemsList.Count > 0) {
				if(Inventory.selectedItem >= Inventory.itemsList.Count) {
					Inventory.selectedItem = 0;
				}
				if(Inventory.itemsList[Inventory.selectedItem].qty <= 0) {
					Inventory.selectedItem = characterData.findInStockItem();
				}
				if(Inventory.itemsList[Inventory.selectedItem].qty > 0) {
					animator.Play("throwItemCharge");
					StartCoroutine(startThrowItemCharge(Inventory.itemsList[Inventory.selectedItem], Inventory.itemsList[Inventory.selectedItem].chargeTime));
				}
			}
		}
	}

	/// <summary>
	/// The bar fills as counter/chargeTime each frame. Example: a chargeTime of 1 at 60 fps takes
	/// about 60 frames. Opening the item GUI cancels the throw: the bar resets and the default
	/// animation plays. A chargeTime of 0 skips the loop.
	/// </summary>
	public IEnumerator startThrowItemCharge(ItemInfo selectedItem, float chargeTime) {
		// An empty item skips charging and goes to the release animation after 0.15 s, provided
		// the state checks still pass.
		if(selectedItem.qty <= 0) {
			yield return new WaitForSeconds(0.15f);
			if (!isRecoverying() && 
				!isSPAttacking() && 
				!isDodging() && 
				!isBlocking() && 
				!isBlockingHit() && 
				!isJumping() && 
				!isRescuing() && 
				grounded) {
					animator.Play("throwItemRelease");
					itemGUI.refreshPanelGUI(0.1f);
			}
		} else {
			float counter = 0;
			Slider progress = chargeBar.GetComponentInChildren<Slider>(true);
			while(counter < chargeTime) {
				progress.value = counter/chargeTime;
                counter += Time.deltaTime;
				if(isShowingItemGUI()) {
					counter = 0;
					progress.value = 0;
					animator.PlayDefaultAnimation();
					yield break;
				}
                yield return null;
            }
			progress.value = 1;
			if (!isRecoverying() && 
				!isSPAttacking() && 
				!isDodging() && 
				!isBlocking() && 
				!isBlockingHit() && 
				!isJumping() && 
				!isRescuing() && 
				grounded) {
				// Release plays only if the charge animation was not interrupted during the loop.
				if(animator.IsAnimationPlaying("throwItemCharge")) {
					animator.Play("throwItemRelease");
				}
			}
		}
	}
	
	public override void OnCollisionEnter(Collision col) {
		if(col.gameObject.tag == "floor" && useKinematicOnFloor && isGroundCheckEnable()) {
			print("CollisionEnter: floor");
		}
		base.OnCollisionEnter(col);
	}
	
	public override void OnCollisionStay(Collision collisionInfo) {
		base.OnCollisionStay(collisionInfo);
		// While hit-flying with zero velocity and ground checking enabled, each stay step is
		// passed back through OnCollisionEnter and so reaches base.OnCollisionEnter again.
		if(isHitFly() && isGroundCheckEnable() && Rigidbody.velocity == Vector3.zero && animator) {
			OnCollisionEnter(collisionInfo);
		}
	}
	
	/// <summary>
	/// Hits count only from colliders whose parent is tagged as a target. Kinematic is switched off
	/// before the base handling because a kinematic body ignores forces.
	/// </summary>
	public override void GotHit(Collider collider) {
		if(collider.transform.parent != null && isTarget(collider.transform.parent.gameObject.tag)) {
			GetComponent<Rigidbody>().isKinematic = false;
			base.GotHit(collider);
		}
	}

	public void OnTriggerEnter(Collider other) {
	}

	/// <summary>
	/// Starts the rescue animation if not already rescuing. Otherwise it yields one frame at a time
	/// until rescuing ends or a blocking state or leaving the ground breaks the loop.
	/// </summary>
	public IEnumerator rescue() {
		if(!isRecoverying() && 
			!isSPAttacking() && 
			!isCounter() && 
			grounded)
		{
			if(!isRescuing()) {
				animator.Play("rescue");
				
			} else {
				while(isRescuing()) {
					if(!isRecoverying() && 
					!isSPAttacking() && 
					!isCounter() && 
					grounded) {
						yield return null;
					}
					else
					{
						break;
					}
				}
			}
		}
	}
	
	public bool checkPlayerCanRescue() {
		if(characterData.hp >= 20) {
			return true;
		}
		return false;
	}
	
	public void stopRescue() {
		if(animator != null) {
			animator.Play("stand");
		}
	}
	
	/// <summary>
	/// Outside a rescue area this is false even while the rescue animation plays.
	/// </summary>
	public bool isRescuing() {
		if(!inRescueArea) {
			return false;
		}
		return animator.IsAnimationPlaying("rescue");
	}

	public override void OnTriggerEnterSprite(SpriteFactory.SpriteCollider.CollisionData data) {
		// GetType().Equals matches BoxCollider exactly, so collider subclasses and other shapes
		// are ignored.
		if(data.objectValue.GetType().Equals(typeof(BoxCollider))) {
			BoxCollider other = (BoxCollider)data.objectValue;
			if(other.transform.parent != null && isTarget(other.transform.parent.gameObject.tag)) {
				base.OnTriggerEnterSprite(data);
			}
		}
	}
	
	public override void OnLerpEnd(string actionName, int lerpIdx) {
		base.OnLerpEnd(actionName, lerpIdx);
	}

	public void Save() {
		characterData.saveJSON();
	}
	
	public void Load() {
			// loadJSON returns a new data object, which replaces the current reference.
			characterData = characterData.loadJSON();
	}

	public virtual void SaveJSON()
	{
		characterData.saveJSON();
	}

	public virtual void LoadJSON()
	{
		characterData = characterData.loadJSON();
	}
	
	public virtual void DeleteData()
	{
		characterData.deleteFile();
	}
	
	public override void OnSpriteFrameStart(SpriteFactory.Sprite.FrameEvent frameEvent) {
		// On the throwItem frame the selected item's first attackData spawns a flying object at
		// the throwItem locator. One unit is used up, and an emptied slot leads to reselecting.
		if(frameEvent.eventString == "throwItem") {
			Inventory Inventory = characterData.inventory;
			if(Inventory.itemsList.Count > 0) {
				if(Inventory.selectedItem >= Inventory.itemsList.Count) {
					Inventory.selectedItem = 0;
				}
				if(Inventory.itemsList[Inventory.selectedItem].qty <= 0) {
					Inventory.selectedItem = characterData.findInStockItem();
				}
				if(Inventory.itemsList[Inventory.selectedItem].qty > 0){
					StartCoroutine(CreateObjAfter(tmpFlyObjects,
					                              Inventory.itemsList[Inventory.selectedItem].name,
					                              Inventory.itemsList[Inventory.selectedItem].attackData[0],
					                              animator.GetLocator("throwItem").position,
					                              0,
					                              Inventory.itemsList[Inventory.selectedItem].attackData[0].createObjectLifeTime,
					                              null));
					
					characterData.useItem(Inventory.selectedItem);
					if(Inventory.itemsList[Inventory.selectedItem].qty <= 0) {
						characterData.selectItem(); //重新选择可用的Item
					}
					
					itemGUI.refreshInventoryGUI (characterData.inventory,gotItems);
				}
			}
		} else {
			base.OnSpriteFrameStart(frameEvent);
		}
	}
	
	/// <summary>
	/// whirlwind always resolves to its child whirlwind0. Other items try a direct child named
	/// colliderName, then scan the prefab's colliders for each attackData name. If the prefab has
	/// no colliders, a bare BoxCollider is made on a new unparented object. Returns null when
	/// nothing matches.
	/// </summary>
	public Collider findItemCollider(string colliderName) {
		ItemInfo itemInfo = characterData.findItemByAttackDataName(colliderName);
		if(itemInfo != null) {
			GameObject localchild;
			if(itemInfo.name == "whirlwind") {
				localchild = gotItems[itemInfo.name].transform.Find("whirlwind0").gameObject;
				return localchild.GetComponent<Collider>();
			}
			// Find returns null for a missing child, which then goes to the search below.
			Transform childTransform = gotItems[itemInfo.name].transform.Find(colliderName);
			localchild = childTransform != null ? childTransform.gameObject : null;
			if (localchild != null && localchild.GetComponent<Collider>() != null)
			return localchild.GetComponent<Collider>();
			else
			{
				foreach (AttackData attackData in itemInfo.attackData) {
					// The child colliders are fetched again for every attackData entry; a match on
					// any entry's name returns at once.
					Collider[] thechilds = gotItems[itemInfo.name].GetComponentsInChildren<Collider>();
					if (thechilds.Length > 0) {
						for(int i = 0;i<thechilds.Length;i++) {
							if(thechilds[i].name == attackData.name)
							return thechilds[i];
						}
					} else {
						GameObject newitem = new GameObject();
						newitem.AddComponent<BoxCollider>();
						newitem.name = attackData.name;
						Debug.LogWarning ("Cannot find the item "+attackData.name+" collider in "+itemInfo.name+" !!! Create the new one.");
						return newitem.GetComponent<Collider>();
					}
				}
			}
		}
		return null;
	}
	
	public bool isRangeDetector(string transformName) {
		return false;
	}
}
