using UnityEngine;
using System.Collections.Generic;
using SpriteFactory;

using CharController;

/// <summary>
/// Standard zombie: two-hit combo whose second hit knocks down, plus one forward-lunge special
/// attack, tuned by five AI levels.
/// </summary>
public class zombie1AI : EnemyAI1, SetAI {

	[System.Serializable]
	public struct randomMoan {
		public int index;
		public float vol;
	}
	public randomMoan[] randomMoanSoundIdx;

	//---------------------------------------------------
	//init
	public override void Update () {

		base.Update();

	}
	//---------------------------------------------------
	public override void Start () {

		// Base Start runs first and the values set here overwrite its defaults; setAILevel later
		// overwrites most of them again.
		base.Start();
		
		animatorPlaybackSpeed = 0.9f;
		
		//並且病態動作緩慢，移動一向是緩慢性。對比狗殭屍，設定速度數據：
		
		characterData.speed = 3.5f;

		characterData.speedZ = 1.75f;

		characterData.targetTags = new string[]{"player", "allies"};//定義目標為玩家
		
		characterData.unAttackSpriteName = new string[]{"down"};//除了down, fall兩個被打倒sprite的frame name外，其他的skill都不能被hit.
		
		avoidTag = new string[]{"sceneObject", "boss", "obstacle"};//重疊時會自動tp
		
		// maxCombo matches the two entries added to attackDatas below; attack indices 0 and 1 are
		// used directly afterward.
		maxCombo = 2;
		
		baseComboTime = 7.0f;//combo 數  flag
		
		doSweepTest = true;//阻礙物測試
		
		fastMoveSpeed = 5.2f;//run (1.5~2)倍
		
		fastMovePlaySpeed = 1.45f;//跑步敏捷
		
		hpDmgCountTime = 5.0f;//hp DMG 時間(過5秒才回血)
		
		//攻擊頻率
		attackDelayTime = 0.8f;//中間的等待攻擊時間
		attackComboTime = 0.25f;//combo idle time

		minMoveTime = 1.5f;//min/max 一般移動時間
		maxMoveTime = 3f;
		
		minThinkTime = 1.5f;//min/max 一般思考/Idle--時間
		maxThinkTime = 2.2f;//(不會跑步時才算)
		
		randomMoveTime = 2.0f;//無限跑步的時間
		
		sweepTestRange = 1.0f;//測試前方阻礙用的.
		
		moveTargeRandomRange = 8.5f;// 隨機移動 有左邊或右邊移動才算
		
		closestDistant = 7.5f;//不會跑到目標 && 太近時不會跑步
		
		moveBackPercentage = 0.1f;//跑步時背對對方的機率
		//avoid other back focus to player
		moveBackZRange = 1.0f;// 太近時 , 並且往後移動( 負z值 )
		
		fastMoveToBack = true;// 能夠移動
		
		thinkWhenFastMove = true;//跑步時能夠思考(用來决定endFastMove)
		
		characterData.dodgeEnable = false;//因為少了對應sprite 因此不會自動閃躲
		
		//------------------------------------------
		//沒有對應的 從最後一招其招招交集
		//防禦率 100%*(str-def)*[critPercentage]
		
		characterData.attackDatas = new List<AttackData>();//attack

		//***zombie Normal Attack1***
		//attackLevel低會發生兩招同時攻擊，只會有一個有效
		characterData.attackDatas.Add(new AttackData("attack1", 0.05f, -1, new Vector3[]{new Vector3(0-0.2f, 1.5f-0.6f, -0.0f)}, true));
		
		//***zombie Normal Attack2***
		characterData.attackDatas.Add(new AttackData("attack2", 0.05f, -1, new Vector3[]{new Vector3(0-0.2f, 1.5f-0.6f, -0.0f)}, true));
		
		// Indices 0 and 1 assume the list was just rebuilt with exactly these two attacks.
		characterData.attackDatas[0].damage = 1.0f;
		characterData.attackDatas[1].damage = 1.12f;

			
		characterData.attackDatas[0].castSoundIdx = new int[]{(int)SoundEnum.SWING};//攻擊者說出的
		characterData.attackDatas[0].hitSoundIdx = new int[]{(int)SoundEnum.HIT2};//被攻擊者 所發出聲音
		
		characterData.attackDatas[0].castSoundVol = 1.0f;
		// hitSoundVol set here is overwritten to 0.8 by the loop further down for every normal
		// attack.
		characterData.attackDatas[0].hitSoundVol = 2.0f;
		
		characterData.attackDatas[1].castSoundIdx = new int[]{(int)SoundEnum.SWING};
		characterData.attackDatas[1].hitSoundIdx = new int[]{(int)SoundEnum.HIT2};
		
		characterData.attackDatas[1].castSoundVol = 1.0f;
		characterData.attackDatas[1].hitSoundVol = 2.0f;
		
		//因為只有兩招 就讓第二招為打倒
		characterData.attackDatas[1].hitDown = true;
		
		//基本招數不會有枱身快步移動.
		characterData.attackDatas[1].attackForce = new Vector3[]{new Vector3(7.5f, 3.8f, 0)};
		characterData.attackDatas[1].attackForceAir = new Vector3[]{new Vector3(8.7f, 4.8f, 0)};

		//------------------------------------------
		//往前撲 (前滾翻)
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));//attackLevel=0 表示沒有最低攻擊端的限制
		characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1", 0f, -1, new Vector3[]{new Vector3(0-0.2f, 1.5f-0.6f, -0.0f)}));		
		//只有一招
		characterData.specialAttacks[0].attackDatas[0].attackForce = new Vector3[]{new Vector3(8.9f, 0, 0)};
		characterData.specialAttacks[0].attackDatas[0].attackForceAir = new Vector3[]{new Vector3(6.9f, 6.2f, 0)};
		characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new Vector3[]{new Vector3(15, 0, 0)};

		characterData.specialAttacks[0].attackDatas[0].hitDown = false;
		// Only x is set, so the lunge slides 1.95 forward on the ground with no upward component.
		characterData.specialAttacks[0].attackDatas[0].move = new Vector3(1.95f, 0, 0);//方向很重要 不能MOVE(0, 2.8, 0.5), 否則會向上
		characterData.specialAttacks[0].attackDatas[0].moveSpeed = 3.45f;
		// The slide waits 0.665 s so it starts after the wind-up frames of the lunge animation.
		characterData.specialAttacks[0].attackDatas[0].moveDelay = 0.665f;//2sprite之跳躍 所需時間 prepare anim frame 需5格 (0-0.665f) // 若突然斷掉，則會瞬間滑行
		characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.25f;//打中時的停格，只有攻擊方有
		characterData.specialAttacks[0].attackDatas[0].damage = 1.2f;
		characterData.specialAttacks[0].attackDatas[0].damageAir = 1.1f;
	
		characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[]{(int)SoundEnum.BIET};//攻擊者說出的
	
		// The raw index 3 is used directly instead of a SoundEnum name.
		characterData.specialAttacks[0].attackDatas[0].hitSoundIdx = new int[]{3};//被攻擊者 所發出聲音
		

		characterData.specialAttacks[0].attackDatas[0].castSoundDelay = 0.7f;
		
		characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit = true;
		characterData.specialAttacks[0].attackDatas[0].emitDust = true;
		
		characterData.specialAttacks[0].attackDatas[0].knockBackPower = 25;
		
		characterData.specialAttacks[0].enable = true;// in detect distance
		// These special-attack values are overwritten by setAILevel for any level 0 to 4, which
		// sets enable false and useFrequency 0.
		characterData.specialAttacks[0].useFrequency = 1.0f;// 0=never', 1=always'
		characterData.specialAttacks[0].enableFrequency = 0.5f;//在 distance 時 , 使用的頻率 ( 需檢查 useDistance )
		
		// The hit box x offset follows the lunge distance: 0 + 1.81 + 1.95 = 3.76 in front of
		// center.
		characterData.specialAttacks[0].position = new Vector3(0+1.81f+characterData.specialAttacks[0].attackDatas[0].move.x, 0.57f, -0.0f);// 偏移center
		characterData.specialAttacks[0].size = new Vector3(1.8f, 0.88f, 2.8f);//timeTest =sweepCollider 的Test物件實際大小(x位量為實際)= 對應之 deBug之cube.Y值=0
		//------------------------------------------

		foreach(AttackData atkData in characterData.attackDatas)//localSoundVol = camera Vol * charVol * attack'SoundVol
		{
			// The loop runs only over normal attacks, so the special attack keeps its own hit
			// volume.
			atkData.hitSoundVol = 0.8f;//重新定義soundVol (使用較小的vol 避免破音)
			
		}
		//------------------------------------------
		
		setAILevel(AILevel);

		// Order matters: the level settings go in first, then attack range, then special-attack
		// data built from attackDatas, then refreshData recomputes derived values.
		getBaseAttackRange();
		
		initSPAttackData();//after defined attackData
		
		refreshData();//refresh damage and other value
		
		Debug.Log(this.gameObject.name + " init complete.");

	}

	public override void initBaseData()
	{

		base.initBaseData();

		//在角色.cs初始內 已經先init了基本數值
		//第三人稱
		characterData.level = 1;		
		
		characterData.exp = 5;
		
		//基本能力值  = 與人對抗力量為50  , 普通的人為20
		characterData.STR = 8;		
		characterData.DEF = 0;

	}

	//---------------------------------------------------
	//OnSpriteFrameStart => implements SpriteFactory.EventCallback
	//collider Detected in monsterAI.cs
	public override void OnSpriteFrameStart(SpriteFactory.Sprite.FrameEvent frameEvent)
    {

		if(  frameEvent.eventString == "randomMoan" )
        {
            //兩隻大小殭屍
            int randomIdx = Random.Range(0, randomMoanSoundIdx.Length);
			// The volume is the character's soundVolume scaled by the chosen entry's vol; an empty
			// randomMoanSoundIdx makes Random.Range return 0 and the indexing throws.
			playSound(randomMoanSoundIdx[randomIdx].index, soundVolume*randomMoanSoundIdx[randomIdx].vol);
        }

        //call parent class
        base.OnSpriteFrameStart(frameEvent);

    }
	//---------------------------------------------------
	//set AI
	//等級變化 => Start called...
	public void setAILevel(int lv){

		
		Debug.Log(this.ToString() +" called setAILevel("+lv+")");

		//角色.cs
		AILevel = lv;

		switch(lv)
		{
			case 0://use AI 0-4

				//------------------------------

				characterData.speed = 3.5f-1.2f;//reduce speed
				
				//定義跑步
				fastMoveSpeed = 2.5f;//reduce speed
				fastMovePlaySpeed = 1.45f;//快跑之敏捷
				
				//攻擊頻率
				attackDelayTime = 0.85f;//中間的等待攻擊時間
				attackComboTime = 2f;//combo idle time [2sec]
				
				minMoveTime = 0.75f;//min/max 一般移動時間
				maxMoveTime = 2.5f;
				
				minThinkTime = 1.5f;//min/max 一般思考/Idle--時間
				maxThinkTime = 2.2f;//(不會跑步時才算)
				
				
				randomMoveTime = 2.0f;//無限跑步的時間
				
				sweepTestRange = 1.0f;//測試前方阻礙用的.
				
				moveTargeRandomRange = 8.5f;// 隨機移動 有左邊或右邊移動才算
				
				closestDistant = 7.5f;//不會跑到目標 && 太近時不會跑步
				
				
				moveBackPercentage = 0.0f;//跑步時背對對方的機率
				
				moveBackZRange = 1.0f;// 太近時 ， 並且往後移動( 負z值 )
				
				// Level 0 is the only level that stops the zombie from backing away when too
				// close.
				fastMoveToBack = false;// 太近時不能往後移動
				
				thinkWhenFastMove = true;//跑步時能夠思考(用來决定endFastMove)

				//------------------------------ 
								
				if(characterData.specialAttacks.Count > 0) 
				{
					characterData.specialAttacks[0].enable = false;// In detect distance
					characterData.specialAttacks[0].useFrequency = 0.0f;// 0=never ' , 1=hightest
					// Only enableFrequency rises with level, 0.35 to 0.75, in steps of 0.1.
					characterData.specialAttacks[0].enableFrequency = 0.35f;//在 distance 時 , 使用的頻率 ( 需檢查 useDistance )
				}

			break;

			case 1://use AI 0-4
			
            	//------------------------------
				characterData.speed = 3.5f-1.0f;//reduce speed
				
				//定義跑步
				fastMoveSpeed = 2.75f;//reduce speed
				fastMovePlaySpeed = 1.45f;//快跑之敏捷
				
				//攻擊頻率
				attackDelayTime = 0.65f;//中間的等待攻擊時間
				attackComboTime = 1.65f;//combo idle time [2sec]
				
				minMoveTime = 0.65f;//min/max 一般移動時間
				maxMoveTime = 2.5f;
				
				minThinkTime = 1.2f;//min/max 一般思考/Idle--時間
				maxThinkTime = 2.2f;//(不會跑步時才算)
				
				randomMoveTime = 2.0f;//無限跑步的時間
				
				sweepTestRange = 1.0f;//測試前方阻礙用的.
				
				moveTargeRandomRange = 8.5f;// 隨機移動 有左邊或右邊移動才算
				
				closestDistant = 7.5f;//不會跑到目標 && 太近時不會跑步
				
				
				moveBackPercentage = 0.0f;//跑步時背對對方的機率
				
				moveBackZRange = 1.0f;// 太近時 ， 並且往後移動( 負z值 )
				
				fastMoveToBack = true;// 能夠往後移動
				
				thinkWhenFastMove = true;//跑步時能夠思考(用來决定endFastMove)

				//------------------------------ 
								
				if(characterData.specialAttacks.Count > 0) 
				{
					characterData.specialAttacks[0].enable = false;// In detect distance
					characterData.specialAttacks[0].useFrequency = 0.0f;// 0=never ' , 1=hightest
					characterData.specialAttacks[0].enableFrequency = 0.45f;//在 distance 時 , 使用的頻率 ( 需檢查 useDistance )
				}

			break;
			
			case 2://use AI 0-4
			
        		//------------------------------
				characterData.speed = 3.5f-0.75f;//reduce speed
				
				//定義跑步
				fastMoveSpeed = 3.15f;//reduce speed
				fastMovePlaySpeed = 1.45f;//快跑之敏捷
				
				//攻擊頻率
				attackDelayTime = 0.45f;//中間的等待攻擊時間
				attackComboTime = 1.1f;//combo idle time [2sec]
				
				minMoveTime = 0.75f;//min/max 一般移動時間
				maxMoveTime = 2.5f;
				
				minThinkTime = 1.0f;//min/max 一般思考/Idle--時間
				maxThinkTime = 1.8f;//(不會跑步時才算)
				
				randomMoveTime = 2.0f;//無限跑步的時間
				
				sweepTestRange = 1.0f;//測試前方阻礙用的.
				
				moveTargeRandomRange = 8.5f;// 隨機移動 有左邊或右邊移動才算
				
				closestDistant = 7.5f;//不會跑到目標 && 太近時不會跑步
				
				
				moveBackPercentage = 0.0f;//跑步時背對對方的機率
				
				moveBackZRange = 1.0f;// 太近時 ， 並且往後移動( 負z值 )
				
				fastMoveToBack = true;// 能夠往後移動
				
				thinkWhenFastMove = true;//跑步時能夠思考(用來决定endFastMove)

				//------------------------------ 
								
				if(characterData.specialAttacks.Count > 0) 
				{
					characterData.specialAttacks[0].enable = false;// In detect distance
					characterData.specialAttacks[0].useFrequency = 0.0f;// 0=never ' , 1=hightest
					characterData.specialAttacks[0].enableFrequency = 0.55f;//在 distance 時 , 使用的頻率 ( 需檢查 useDistance )
				}

			break;
			
			case 3://use AI 0-4
			
        		//------------------------------
				characterData.speed = 3.5f-0.55f;//reduce speed
				
				//定義跑步
				fastMoveSpeed = 3.5f;//reduce speed
				fastMovePlaySpeed = 1.45f;//快跑之敏捷
				
				//攻擊頻率
				attackDelayTime = 0.35f;//中間的等待攻擊時間
				attackComboTime = 1.1f;//combo idle time [2sec]
				
				minMoveTime = 0.75f;//min/max 一般移動時間
				maxMoveTime = 2.5f;
				
				minThinkTime = 0.8f;//min/max 一般思考/Idle--時間
				maxThinkTime = 1.5f;//(不會跑步時才算)
				
				randomMoveTime = 2.0f;//無限跑步的時間
				
				sweepTestRange = 1.0f;//測試前方阻礙用的.
				
				moveTargeRandomRange = 8.5f;// 隨機移動 有左邊或右邊移動才算
				
				closestDistant = 7.5f;//不會跑到目標 && 太近時不會跑步
				
				
				moveBackPercentage = 0.0f;//跑步時背對對方的機率
				
				moveBackZRange = 1.0f;// 太近時 ， 並且往後移動( 負z值 )
				
				fastMoveToBack = true;// 能夠往後移動
				
				thinkWhenFastMove = true;//跑步時能夠思考(用來决定endFastMove)

				//------------------------------ 
								
				if(characterData.specialAttacks.Count > 0) 
				{
					characterData.specialAttacks[0].enable = false;// In detect distance
					characterData.specialAttacks[0].useFrequency = 0.0f;// 0=never ' , 1=hightest
					characterData.specialAttacks[0].enableFrequency = 0.65f;//在 distance 時 , 使用的頻率 ( 需檢查 useDistance )
				}

			break;
			
			case 4://use AI 0-4
			
        		//------------------------------
				characterData.speed = 3.5f-0.15f;//reduce speed
				
				//定義跑步
				fastMoveSpeed = 3.75f;//reduce speed
				fastMovePlaySpeed = 1.45f;//快跑之敏捷
				
				//攻擊頻率
				attackDelayTime = 0.15f;//中間的等待攻擊時間
				attackComboTime = 0.7f;//combo idle time [2sec]
				
				minMoveTime = 0.5f;//min/max 一般移動時間
				maxMoveTime = 2.0f;
				
				minThinkTime = 0.8f;//min/max 一般思考/Idle--時間
				maxThinkTime = 1.5f;//(不會跑步時才算)
				
				randomMoveTime = 2.0f;//無限跑步的時間
				
				sweepTestRange = 1.0f;//測試前方阻礙用的.
				
				moveTargeRandomRange = 8.5f;// 隨機移動 有左邊或右邊移動才算
				
				closestDistant = 7.5f;//不會跑到目標 && 太近時不會跑步
				
				
				moveBackPercentage = 0.0f;//跑步時背對對方的機率
				
				moveBackZRange = 1.0f;// 太近時 ， 並且往後移動( 負z值 )
				
				fastMoveToBack = true;// 能夠往後移動
				
				thinkWhenFastMove = true;//跑步時能夠思考(用來决定endFastMove)

				//------------------------------ 
								
				if(characterData.specialAttacks.Count > 0) 
				{
					characterData.specialAttacks[0].enable = false;// In detect distance
					characterData.specialAttacks[0].useFrequency = 0.0f;// 0=never ' , 1=hightest
					characterData.specialAttacks[0].enableFrequency = 0.75f;//在 distance 時 , 使用的頻率 ( 需檢查 useDistance )
				}

			break;
		}
		
		
	}
	

}
