using UnityEngine;
using System.Collections.Generic;
using SpriteFactory;

using CharController;

/// <summary>
/// Dog zombie: a single basic attack plus a two-part lunge (a long leap, then a short end slide),
/// tuned by five AI levels.
/// </summary>
public class zombieDogAI : EnemyAI1, SetAI {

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

		base.Start();
		
		animatorPlaybackSpeed = 0.9f;
		
		characterData.speed = 3.5f;

		characterData.speedZ = 1.75f;

		characterData.targetTags = new string[]{"player", "allies"};//定義目標為玩家
		
		characterData.unAttackSpriteName = new string[]{"down"};//除了down, fall兩個被打倒sprite的frame name外，其他的skill都不能被hit.
		
		avoidTag = new string[]{"sceneObject", "boss", "obstacle"};//重疊時會自動tp
		
		// maxCombo is 1 because only one normal attack is defined below.
		maxCombo = 1;
		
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
		characterData.attackDatas.Add(new AttackData("attack1", 0.05f, -1, new Vector3[]{new Vector3(0-0.2f, 0.9f, -0.0f)}, true));
		
		characterData.attackDatas[0].damage = 1.0f;

		characterData.attackDatas[0].castSoundIdx = new int[]{(int)SoundEnum.SWING};//攻擊者說出的
		characterData.attackDatas[0].hitSoundIdx = new int[]{(int)SoundEnum.HIT2};//被攻擊者 所發出聲音
		
		characterData.attackDatas[0].castSoundVol = 1.0f;
		characterData.attackDatas[0].hitSoundVol = 2.0f;
		

		//------------------------------------------
		//往前撲 (前滾翻)
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));//attackLevel=0 表示沒有最低攻擊端的限制
		// Hit boxes sit lower (y 0.9) than the standard zombie's 1.5 - 0.6, matching a lower body.
		characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1", 0f, -1, new Vector3[]{new Vector3(0-0.2f, 0.9f, -0.0f)}));		
		//只有一招
		characterData.specialAttacks[0].attackDatas[0].attackForce = new Vector3[]{new Vector3(7.9f, 5, 0)};
		characterData.specialAttacks[0].attackDatas[0].attackForceAir = new Vector3[]{new Vector3(6.9f, 6.2f, 0)};
		characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new Vector3[]{new Vector3(15, 0, 0)};

		// Unlike the standard zombie's lunge, this one knocks the target down.
		characterData.specialAttacks[0].attackDatas[0].hitDown = true;//這招canceled屬於打倒起身 所以會有擊倒屬性
		// The leap covers 7 units forward, starting after a 0.815 s delay.
		characterData.specialAttacks[0].attackDatas[0].move = new Vector3(7f, 0, 0);
		characterData.specialAttacks[0].attackDatas[0].moveSpeed = 2.05f;
		characterData.specialAttacks[0].attackDatas[0].moveDelay = 0.815f;// 若突然斷掉，則會瞬間滑行
		characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.1f;//打中時的停格，只有攻擊方有
		
		characterData.specialAttacks[0].attackDatas[0].damage = 1.15f;
		characterData.specialAttacks[0].attackDatas[0].damageAir = 0.9f;
	
		// The raw index 3 is used directly instead of a SoundEnum name.
		characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[]{3};//攻擊者說出的
	
		characterData.specialAttacks[0].attackDatas[0].hitSoundIdx = new int[]{(int)SoundEnum.HIT2};//被攻擊者 所發出聲音
		

		characterData.specialAttacks[0].attackDatas[0].castSoundDelay = 0.5f;
		
		characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit = true;
		characterData.specialAttacks[0].attackDatas[0].emitDust = true;
		
		characterData.specialAttacks[0].attackDatas[0].knockBackPower = 25;
		
		characterData.specialAttacks[0].enable = true;// in detect distance
		characterData.specialAttacks[0].useFrequency = 1.0f;// 0=never', 1=always'
		characterData.specialAttacks[0].enableFrequency = 0.5f;//在 distance 時 , 使用的頻率 ( 需檢查 useDistance )
		
		// The hit box x offset follows the leap distance: 0 - 3.3 + 7 = 3.7 in front of center,
		// with a box of 5 x 3.38 x 3.25.
		characterData.specialAttacks[0].position = new Vector3(0-3.3f+characterData.specialAttacks[0].attackDatas[0].move.x, 0.57f, -0.0f);// 偏移center
		characterData.specialAttacks[0].size = new Vector3(5f, 3.38f, 3.25f);//timeTest =sweepCollider 的Test物件實際大小(x位量為實際)= 對應之 deBug之cube.Y值=0
	
		// The end part is appended after position and size are computed, so it does not affect the
		// hit box; it adds a 0.5 slide that also kicks up dust.
		characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1-end", 0f, -1, new Vector3[]{new Vector3(0-0.2f, 0.9f, -0.0f)}));
		characterData.specialAttacks[0].attackDatas[1].move = new Vector3(0.5f, 0, 0);

		characterData.specialAttacks[0].attackDatas[1].moveSpeed = 1.75f;
		characterData.specialAttacks[0].attackDatas[1].emitDust = true;

		//------------------------------------------

		foreach(AttackData atkData in characterData.attackDatas)//localSoundVol = camera Vol * charVol * attack'SoundVol
		{
			// Only normal attacks are adjusted; both lunge parts keep their own hit volume.
			atkData.hitSoundVol = 0.8f;//重新定義soundVol (使用較小的vol 避免破音)
			
		}
		//------------------------------------------
		
		setAILevel(AILevel);

		// Order matters: level settings, then attack range, then special-attack data from
		// attackDatas, then refreshData.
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
            int randomIdx = Random.Range(0, randomMoanSoundIdx.Length);
			// The volume is soundVolume times the entry's vol; an empty randomMoanSoundIdx makes
			// the indexing throw.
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

				characterData.speed = 4.3f;//reduce speed
				
				//定義跑步
				fastMoveSpeed = 4.9f;//reduce speed
				fastMovePlaySpeed = 1.45f;//快跑之敏捷
				
				//攻擊頻率
				attackDelayTime = 0.75f;//中間的等待攻擊時間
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
				
				// Level 0 is the only level that stops the dog from backing away when too close.
				fastMoveToBack = false;// 太近時不能往後移動
				
				thinkWhenFastMove = true;//跑步時能夠思考(用來决定endFastMove)

				//------------------------------ 
								
				if(characterData.specialAttacks.Count > 0) 
				{
					characterData.specialAttacks[0].enable = false;// In detect distance
					characterData.specialAttacks[0].useFrequency = 0.0f;// 0=never ' , 1=hightest
					characterData.specialAttacks[0].enableFrequency = 0.35f;//在 distance 時 , 使用的頻率 ( 需檢查 useDistance )
				}

			break;

			case 1://use AI 0-4
			
            	//------------------------------
				characterData.speed = 4.5f;//reduce speed
				
				//定義跑步
				fastMoveSpeed = 5.15f;//reduce speed
				fastMovePlaySpeed = 1.45f;//快跑之敏捷
				
				//攻擊頻率
				attackDelayTime = 0.6f;//中間的等待攻擊時間
				attackComboTime = 1.65f;//combo idle time [2sec]
				
				minMoveTime = 0.75f;//min/max 一般移動時間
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
				characterData.speed = 4.75f;//reduce speed
				
				//定義跑步
				fastMoveSpeed = 5.65f;//reduce speed
				fastMovePlaySpeed = 1.45f;//快跑之敏捷
				
				//攻擊頻率
				attackDelayTime = 0.5f;//中間的等待攻擊時間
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
				characterData.speed = 4.95f;//reduce speed
				
				//定義跑步
				fastMoveSpeed = 6f;//reduce speed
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
				characterData.speed = 5.35f;//reduce speed
				
				//定義跑步
				fastMoveSpeed = 6.75f;//reduce speed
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
