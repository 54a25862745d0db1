/*
 * Enemy set-up for a sorceress character. Start sets a magic projectile as the normal attack and
 * adds a summon cast at the target's position (sp-attack1) and a movement attack in the viewport
 * (sp-attack2). It then applies the preset for the current AILevel and refreshes the data.
 * initBaseData fixes level, exp, STR and DEF after the base defaults. setAILevel maps AILevel 0 to
 * 4 onto movement, timing and range values, replacing several values Start sets first.
 */
using UnityEngine;
using CharController;
using System.Collections.Generic;

public class sorceressAI : EnemyAI1, SetAI {
	public override void Start () {
		// base.Start runs first, so every assignment below replaces what the parent set.
		base.Start();        
        
        characterData.name =  "Sorceress";
		// Speed and the movement and timing fields through thinkWhenFastMove are overwritten by
		// setAILevel at the end for levels 0 to 4; only an AILevel outside that range keeps these
		// values.
		characterData.speed = 3.5f;
        characterData.targetTags = new string[]{"player" , "allies"};
		characterData.unAttackSpriteName = new string[] {"down"};
		avoidTag = new string[] { "sceneObject", "boss" , "obstacle" };

		// antiKnockdownDEF, maxCombo, baseComboTime, doSweepTest, hpDmgCountTime, dodgeEnable and
		// alliesTags are not set by setAILevel, so these values hold at every level.
		characterData.antiKnockdownDEF = 1.35f;
		maxCombo = 1;
		baseComboTime = 2.5f;


		doSweepTest = true;
		fastMoveSpeed = 5.2f;
		fastMovePlaySpeed = 1.45f;
		hpDmgCountTime = 5.00f;
        
        attackDelayTime = 0.8f;
        attackComboTime = 0.25f;
        minMoveTime = 0.1f;
        maxMoveTime = 0.8f;
        minThinkTime = 1.5f;
        maxThinkTime = 2.2f;
		randomMoveTime = 2f;
		sweepTestRange = 1f;
		moveTargeRandomRange = 9.75f;
		closestDistant = 10.5f;
		moveBackPercentage = 0.1f;
		moveBackZRange = 1f;
		fastMoveToBack = true;
		thinkWhenFastMove = true;
		characterData.dodgeEnable = false;
		characterData.alliesTags = new string[]{"enemy","boss"};



		//一般攻擊設定
		characterData.attackDatas = new List<AttackData>();
		// The list was just rebuilt, so this entry is index 0, which every attackDatas[0] line
		// below relies on.
		characterData.attackDatas.Add(new AttackData (
			"attack1", 							//index 0
			0.10f, 									//攻擊觸發時間
			-1, 									//快取編號
			new Vector3[]{new Vector3(-0.2f, 0.9f, 0f)},	//傷害區
			true 									//傷害區通用
		));
		//魔法型態
		characterData.attackDatas[0].magicDamage 				= 1.13f;
		characterData.attackDatas[0].shakeCamWhenHit			= true;
		characterData.attackDatas[0].hitDown 					= true;
        
        // castSoundIdx gets one slot holding 0; hitSoundIdx gets one slot holding -1.
        characterData.attackDatas[0].castSoundIdx               = new int[1];
        characterData.attackDatas[0].hitSoundIdx                = new int[1] { -1 };
        
        characterData.attackDatas[0].castSoundVol = 1.5f;
		characterData.attackDatas[0].castSoundDelay = 0.4f;
		characterData.attackDatas[0].hitSoundVol = 2.0f;
		characterData.attackDatas[0].hitParticleIdx 			= 0;

		//攻擊附加力量
		characterData.attackDatas[0].attackForce 				= new Vector3[]{new Vector3(5.5f, 7.5f, 0f)};
		characterData.attackDatas[0].attackForceAir 			= new Vector3[]{new Vector3(3.5f, 6.0f, 0f)};
		//產生Object
		characterData.attackDatas[0].createObject 				= true;
		// Settings for the created object: the attack1 prefab at the magicEmit locator, delay
		// 0.60, lifetime 4.50, force 8.5 on x, projectile type, and createObjectKillWhenHit false.
		characterData.attackDatas[0].createObjectName 			= "attack1";
		characterData.attackDatas[0].createObjectLocator 		= "magicEmit";
		characterData.attackDatas[0].createObjectDelay 			= 0.60f;
		characterData.attackDatas[0].createObjectLifeTime 		= 4.50f;
		characterData.attackDatas[0].createObjectColliderDuration = 0.5f;
		characterData.attackDatas[0].createObjectOffset 		= new Vector3(0.50f, 0.15f, 0f);
		characterData.attackDatas[0].createObjectForce 			= new Vector3(8.50f, 0f, 0f);
		characterData.attackDatas[0].createObjectType 			= CreateObjectType.prefab;
		characterData.attackDatas[0].createObjectAttackType 	= ObjectAttackType.projectile;
		characterData.attackDatas[0].createObjectKillWhenHit 	= false;
		
		
		//Special Attacks
		//--------01 summon
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));
		
		// specialAttacks is appended to, not cleared, so these two entries land at indices 0 and 1
		// only when the list is empty when Start runs.
		characterData.specialAttacks[0].type 					= SpecialAttackType.magicAtPos;
		
		characterData.specialAttacks[0].useFrequency 			= 0.50f;   					//single use percentage
		characterData.specialAttacks[0].minTriggerDistance 		= 3.2f;
		characterData.specialAttacks[0].maxTriggerDistance 		= 17.0f;
		characterData.specialAttacks[0].coolDownTime 			= 12.00f;
		characterData.specialAttacks[0].randomOffsetX			= 0.00f;	//根據觸發距離，隨機變動的 0~1
		characterData.specialAttacks[0].randomOffsetZ			= 0.00f;	//根據觸發距離，隨機變動的 0~1

		//special attack data
		characterData.specialAttacks[0].attackDatas.Add(new AttackData(
			"sp-attack1",
			0f, 														//攻擊觸發時間
			-1, 														//快取編號
			new Vector3[]{new Vector3(0.0f ,-0.35f ,-0.15f)}			//傷害區
		));
		// The summon is created on the ground at offset (0, -1.67, 0), unflipped, and without the
		// locator's rotation.
		characterData.specialAttacks[0].attackDatas[0].createObject = true;
		characterData.specialAttacks[0].attackDatas[0].createObjectFlip = false;
		characterData.specialAttacks[0].attackDatas[0].createObjectOnGround = true;
		characterData.specialAttacks[0].attackDatas[0].createObjectName = "sp-attack1";
		characterData.specialAttacks[0].attackDatas[0].createObjectDelay = 0.52f;
		characterData.specialAttacks[0].attackDatas[0].createObjectLifeTime = 20.00f;
		characterData.specialAttacks[0].attackDatas[0].createObjectColliderDuration = 8f;
		characterData.specialAttacks[0].attackDatas[0].createObjectOffset = new Vector3(0f, -1.67f, 0f);
		characterData.specialAttacks[0].attackDatas[0].createObjectForce = new Vector3(4.5f, 4.5f, 0f);
		characterData.specialAttacks[0].attackDatas[0].createObjectType = CreateObjectType.prefab;
		characterData.specialAttacks[0].attackDatas[0].createObjectAttackType = ObjectAttackType.castAtTargetPosition;
		characterData.specialAttacks[0].attackDatas[0].createObjectKillWhenHit = false;
		characterData.specialAttacks[0].attackDatas[0].createObjectUseLocatorRotation = false;
		characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.15f;

		characterData.specialAttacks[0].attackDatas[0].attackForce 				= new Vector3[]{new Vector3(2f, 0f, 0f)};
		characterData.specialAttacks[0].attackDatas[0].attackForceAir 			= new Vector3[]{new Vector3(1.5f, 4.15f, 0f)};
		// Ground and air physical damage are 0, so magicDamage 0.412 is the only damage value this
		// attack sets.
		characterData.specialAttacks[0].attackDatas[0].damage 					= 0f;
		characterData.specialAttacks[0].attackDatas[0].damageAir 				= 0f;
		
		characterData.specialAttacks[0].attackDatas[0].magicDamage 				= 0.412f;
		characterData.specialAttacks[0].attackDatas[0].castSoundIdx 			= new int[]{1};
		characterData.specialAttacks[0].attackDatas[0].castSoundVol 			= 1.2f;
		characterData.specialAttacks[0].attackDatas[0].castSoundDelay 			= 0.10f;
		characterData.specialAttacks[0].attackDatas[0].hitDown 					= false;
		characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit			= true;


		//--------02 glide
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack2", 0));

		// With a trigger range of 0 to 9999, useFrequency 1 and a 1-second cooldown, this attack
		// has looser trigger conditions than sp-attack1.
		characterData.specialAttacks[1].type 					= SpecialAttackType.moveInViewport;
		
		characterData.specialAttacks[1].useFrequency 			= 1.00f;   					//single use percentage
		characterData.specialAttacks[1].minTriggerDistance 		= 0f;
		characterData.specialAttacks[1].maxTriggerDistance 		= 9999f;
		characterData.specialAttacks[1].coolDownTime 			= 1f;
		
		//special attack data
		characterData.specialAttacks[1].attackDatas.Add(new AttackData(
			"sp-attack2",
			0f, 														//攻擊觸發時間
			-1, 														//快取編號
			new Vector3[]{new Vector3(-0.2f, 0.9f, 0f)}					//傷害區
		));
		
		// Move of 1 along x at speed 6.5, with moveDelay 1.0, moveTime 0.5 and linear easing.
		characterData.specialAttacks[1].attackDatas[0].move = new Vector3(1.00f, 0f, 0f);
		characterData.specialAttacks[1].attackDatas[0].moveSpeed = 6.5f;
		characterData.specialAttacks[1].attackDatas[0].moveDelay = 1.0f;
		characterData.specialAttacks[1].attackDatas[0].moveTime = 0.5f;
		characterData.specialAttacks[1].attackDatas[0].moveEase = easeType.linear;

		characterData.specialAttacks[1].attackDatas[0].castSoundIdx 			= new int[]{2};
		characterData.specialAttacks[1].attackDatas[0].castSoundVol 			= 1.5f;
		characterData.specialAttacks[1].attackDatas[0].castSoundDelay 			= 0.450f;
		characterData.specialAttacks[1].attackDatas[0].emitDust					= true;




        // Applied after the values above, so the preset for the current AILevel replaces them.
        setAILevel(AILevel);
        // Requires a child named BaseAttackRange; without one, Find returns null and reading
        // gameObject throws.
        atkRangeBox = this.transform.Find("BaseAttackRange").gameObject;
        refreshData();
        Debug.Log(gameObject.name + " init complete.");
	}


    public override void OnDestroy()
    {
        base.OnDestroy();
    }


    /// <summary>
    /// Calls the base first, so these four values replace its defaults.
    /// </summary>
    public override void initBaseData()
    {
        base.initBaseData();
        //獨特數值
        characterData.level = 1;
        characterData.exp = 5;
        characterData.STR = 8;
        characterData.DEF = 0;
    }


    /// <summary>
    /// AILevel is stored even when lv has no case, and a level outside 0 to 4 leaves every field
    /// unchanged. Levels 0 and 1 differ only in attackDelayTime (1.25 vs 1.17) and attackComboTime
    /// (0.25 vs 0.2). From level 2 fastMoveToBack is on, and attackDelayTime keeps falling to 0.55
    /// at level 4 while speed rises from 2.0 to 2.5.
    /// </summary>
    public void setAILevel(int lv)
    {
		Debug.Log(this.ToString() + " called setAILevel("+ lv +")");
        AILevel = lv;
        switch (lv)
        {
            case 0:
                characterData.speed = 2.00f;
                fastMoveSpeed = 2.5f;
                fastMovePlaySpeed = 1.25f;
				attackDelayTime = 1.25f;
				attackComboTime = 0.25f;
				minMoveTime = 0.5f;
				maxMoveTime = 1.5f;
				minThinkTime = 1.8f;
				maxThinkTime = 2.6f;
				randomMoveTime = 2f;
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				// Every preset sets moveBackPercentage to 0, replacing the 0.1 set in Start.
				moveBackPercentage = 0f;
				moveBackZRange = 1f;
				fastMoveToBack = false;
				thinkWhenFastMove = true;
                break;
            case 1:
                characterData.speed = 2.00f;
                fastMoveSpeed = 2.5f;
                fastMovePlaySpeed = 1.25f;
				attackDelayTime = 1.17f;
				attackComboTime = 0.2f;
				minMoveTime = 0.5f;
				maxMoveTime = 1.5f;
				minThinkTime = 1.8f;
				maxThinkTime = 2.6f;
				randomMoveTime = 2f;
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				moveBackPercentage = 0f;
				moveBackZRange = 1f;
				fastMoveToBack = false;
				thinkWhenFastMove = true;
                break;
            case 2:
                characterData.speed = 2.10f;
                fastMoveSpeed = 2.9f;
                fastMovePlaySpeed = 1.25f;
				attackDelayTime = 0.9f;
				attackComboTime = 0.15f;
				minMoveTime = 0.3f;
				maxMoveTime = 1f;
				minThinkTime = 1.8f;
				maxThinkTime = 2.6f;
				randomMoveTime = 2f;
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				moveBackPercentage = 0f;
				moveBackZRange = 1f;
				fastMoveToBack = true;
				thinkWhenFastMove = true;
                break;
            case 3:
                characterData.speed = 2.35f;
                fastMoveSpeed = 3f;
                fastMovePlaySpeed = 1.25f;
				attackDelayTime = 0.75f;
				attackComboTime = 0.1f;
				minMoveTime = 0.5f;
				maxMoveTime = 1f;
				minThinkTime = 1.8f;
				maxThinkTime = 2.6f;
				randomMoveTime = 2f;
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				moveBackPercentage = 0f;
				moveBackZRange = 1f;
				fastMoveToBack = true;
				thinkWhenFastMove = true;
                break;
            case 4:
                characterData.speed = 2.5f;
                fastMoveSpeed = 3.15f;
                fastMovePlaySpeed = 1.25f;
				attackDelayTime = 0.55f;
				attackComboTime = 0.1f;
				minMoveTime = 0.5f;
				maxMoveTime = 1f;
				minThinkTime = 1.8f;
				maxThinkTime = 2.6f;
				randomMoveTime = 2f;
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				moveBackPercentage = 0f;
				moveBackZRange = 1f;
				fastMoveToBack = true;
				thinkWhenFastMove = true;
                break;
        }
    }    
}
