/*
 * Configures a player character with a fixed stat block and moveset, then adds an extra effect
 * burst for the third special attack. Start fills characterData through CreateData, which sets
 * stats and then calls initAttackData, and only then hands over to base.Start, so the values are
 * already set when the base setup runs. initAttackData appends combo, dodge-attack and
 * special-attack entries and then writes their fields through fixed list indices, so the add order
 * and the indexed writes must stay matched. The frame-event and lerp-end overrides play the same
 * dust, sound and camera-shake burst, and the JSON methods save, load or delete characterData
 * under one file name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using SpriteFactory;
using Rewired;

using DG.Tweening;
using CharController;

/// <summary>
/// Inherits from player and implements initData; every value written below goes into the inherited
/// characterData and maxCombo members, not into fields of this class.
/// </summary>
public class dummyPlayer : player, initData{

	/// <summary>
	/// Empty parameterless constructor; all setup happens in Start through CreateData rather than
	/// here.
	/// </summary>
	public dummyPlayer(){}

	/// <summary>
	/// CreateData runs before base.Start, so any base setup that reads characterData or maxCombo
	/// finds this class's values rather than whatever was there before.
	/// </summary>
	public override void Start(){

		//CharacterDataMovesetを作成する
		CreateData();

		base.Start();
	}

	/// <summary>
	/// The body is empty and base.OnGUI is not called, so whatever the base OnGUI does never runs
	/// for this subclass.
	/// </summary>
	public override void OnGUI(){
	}

	//CharacterDataMovesetを作成する
	public void CreateData(){

		//コンボ数を4回にする
		maxCombo = 4;
		//CharacterDataに移動速度を設定する
		characterData.speed = 4.3f;
		//キャラクターのレベルを設定
		characterData.level = 0;
		//HPを設定
		characterData.hp = 87;
		//maxHPを設定
		characterData.maxHp = 87;
		//SPを設定
		characterData.sp = 80;
		//max SPを設定
		characterData.maxSp = 80;
		//SPの自然回復力を設定
		characterData.spRecovery = 2;
		//次のレベル
		characterData.next = 50;
		//STRを設定する
		characterData.STR = 10;
		//DEFを設定する
		characterData.DEF = 0;
		//DEXを設定する
		characterData.DEX = 0;

		//攻撃データの初期化
		initAttackData();
	}

	//CharacterDataに攻撃動作を設定する
	public void initAttackData(){

		//CharacterDataMovesetの攻撃動作データ配列を生成する
		characterData.attackDatas = new List<AttackData>();
		//特殊攻撃の配列を作成する	
		characterData.specialAttacks = new List<SpecialAttack>();

		//避け動作の速度を設定する
		characterData.dodgeSpeed = 3;
		//避け動作の効果音をトリガするボリュームを設定する
		characterData.dodgeSoundVol = 2f;
		//避け動作の効果音のインデックスを設定する
		characterData.dodgeSoundIdx = 6;
		//避け動作の煙エフェクトのインデックスを設定する
		characterData.dodgeDustIdx = 4;
		//避け動作の移動距離を設定する
		characterData.dodgeDistant = new Vector3(3.2f, 0, 0);
		//避け動作の煙エフェクトの位置を設定する
		characterData.dodgeDustPos = new Vector3(0, -1.1f, 0);

		//撃たれた時のヒットイフェクトを設定する
		characterData.hitParticleIdx = 0;
		//特殊攻撃を発動できるときの効果音
		characterData.spCastSoundIdx = 7;
		//特殊攻撃を発動できるときのエフェクト
		characterData.spCastParticleIdx = 1;

		//攻撃の対象タグ
		characterData.targetTags = new string[2]{"enemy", "boss"};

		//AttackDataクラスのインスタンスを生成
		//スプライト名　断ち切る時間　コマフレーム　攻撃目標となる距離　
		characterData.attackDatas.Add(new AttackData("attack1", 0.2f, -1, new Vector3[1]{new Vector3(-0.2f, 0.9f, 0)}, true));
		// Entries 0 to 3 are the four combo steps that match maxCombo = 4; later lines reach them
		// as attackDatas[0] to [3], so inserting or reordering Add calls shifts which attack each
		// indexed setting lands on.
		characterData.attackDatas.Add(new AttackData("attack2", 0.2f, -1, new Vector3[1]{new Vector3(-0.2f, 0.9f, 0)}, true));
		characterData.attackDatas.Add(new AttackData("attack3", 0.25f, -1, new Vector3[1]{new Vector3(-0.1f, -0.1f, 0)}, true));
		// The finisher; its attackForce below works out to (1.0, 1.85, 0) × 6 = (6, 11.1, 0) and
		// its air force to (0.75, 1.2, 0) × 6 = (4.5, 7.2, 0).
		characterData.attackDatas.Add(new AttackData("attack4", 0.35f, -1, new Vector3[1]{new Vector3(-0.3f, 1.1f, 0)}, true));
		//倒された攻撃かどうかを設定する
		characterData.attackDatas[3].hitDown = true;
		//爆発した力の方向
		characterData.attackDatas[3].attackForce = new Vector3[1]{new Vector3(1.0f, 1.85f, 0) * 6};
		//空中で攻撃される時の爆発した力の方向
		characterData.attackDatas[3].attackForceAir = new Vector3[1]{new Vector3(0.75f, 1.2f, 0) * 6};


		//撃たれた時のスプライト設定
		characterData.recoverySpriteName = new string[5]{"hit1", "hit2", "hitfly", "down", "getup"};
		//攻撃動作ができない場合についてのスプライトを設定
		characterData.unAttackSpriteName = new string[1]{"down"};
		//攻撃領域
		characterData.attackAreaName = new string[1]{"hit"};

		//攻撃時、視野が震えるかを設定する
		characterData.attackDatas[0].shakeCamWhenHit = false;
		// Only the last two combo steps shake the camera; the first two leave it still.
		characterData.attackDatas[1].shakeCamWhenHit = false;
		characterData.attackDatas[2].shakeCamWhenHit = true;
		characterData.attackDatas[3].shakeCamWhenHit = true;


		//コンボ動作のダメージ
		characterData.attackDatas[0].damage = 0.3f;
		// Damage rises along the combo, 0.3, 0.3, 0.5, 1.0, and each air value below is lower, for
		// example step 3 drops from 0.5 to 0.35.
		characterData.attackDatas[1].damage = 0.3f;
		characterData.attackDatas[2].damage = 0.5f;
		characterData.attackDatas[3].damage = 1.0f;
		//空中で攻撃される時のダメージ
		characterData.attackDatas[0].damageAir = 0.15f;
		characterData.attackDatas[1].damageAir = 0.15f;
		characterData.attackDatas[2].damageAir = 0.35f;
		characterData.attackDatas[3].damageAir = 0.7f;

		//攻撃する時の効果音
		characterData.attackDatas[0].castSoundIdx = new int[1]{0};
		characterData.attackDatas[0].hitSoundIdx = new int[1]{1};
		characterData.attackDatas[1].castSoundIdx = new int[1]{0};
		characterData.attackDatas[1].hitSoundIdx = new int[1]{1};
		characterData.attackDatas[2].castSoundIdx = new int[1]{0};
		characterData.attackDatas[2].hitSoundIdx = new int[1]{1};
		// The finisher is the only combo step given two cast sound indices (2 and 8) and a
		// different hit sound (3 instead of 1).
		characterData.attackDatas[3].castSoundIdx = new int[2]{2, 8};
		characterData.attackDatas[3].hitSoundIdx = new int[1]{3};

		//反動の硬直時間と爆発力
		characterData.attackDatas[2].antiForceFreezeTime = 0.2f;
		// Only steps 3 and 4 get a freeze time and knock-back power; steps 1 and 2 have neither
		// set here.
		characterData.attackDatas[2].knockBackPower = 15;
		characterData.attackDatas[3].antiForceFreezeTime = 0.35f;
		characterData.attackDatas[3].knockBackPower = 25;

		//O次コンボ攻撃が終わった後に、避け攻撃に切り替えられる設定
		characterData.dodgeAttackIdx = 4;

		//避け攻撃のスプライト名　断ち切る時間　コマ周期　断ち切る範囲
		characterData.attackDatas.Add(new AttackData("dodge-attack", 0.3f, -1, new Vector3[1]{new Vector3(-0.3f, 0.7f, 0)}));
		//爆発力
		characterData.attackDatas[4].attackForce = new Vector3[1]{new Vector3(2.8f, 0.6f, 0) * 6};
		//空中で当たられた時の爆発力
		characterData.attackDatas[4].attackForceAir = new Vector3[1]{new Vector3(2.5f, 0.3f, 0) * 6};
		//防御されておいた時の爆発力
		characterData.attackDatas[4].attackForceBlock = new Vector3[1]{new Vector3(3.7f, 0, 0)};


		//避け攻撃の移動の向き 移動の早さ
		characterData.attackDatas[4].move = new Vector3(1, 0, 0);
		// This entry is reached by index 4, the same value written to dodgeAttackIdx, so the list
		// position and that index have to change together.
		characterData.attackDatas[4].moveSpeed = 10;

		//攻撃されたかどうか
		characterData.attackDatas[4].hitDown = true;
		//攻撃時、視野が震えるかを設定する
		characterData.attackDatas[4].shakeCamWhenHit = true;
		//攻撃時に煙が出るかを設定する
		characterData.attackDatas[4].emitDust = true;
		//設定範囲外の場合、移動できるかどうか
		characterData.attackDatas[4].edgeBouncing = false;
		//特殊攻撃で攻撃範囲外の場合、移動できる速度
		characterData.attackDatas[4].edgeBounceTime = 1;
		
		//攻撃のダメージ
		characterData.attackDatas[4].damage = 0.6f;
		//空中で当たられた時のダメージ
		characterData.attackDatas[4].damageAir = 0.4f;

		//攻撃時の効果音　当たられた時の効果音
		characterData.attackDatas[4].castSoundIdx = new int[1]{2};
		characterData.attackDatas[4].hitSoundIdx = new int[1]{3};

		//爆発力と反動の硬直時間
		characterData.attackDatas[4].knockBackPower = 30;
		// Its forces set above work out to (2.8, 0.6, 0) × 6 = (16.8, 3.6, 0) on the ground and
		// (2.5, 0.3, 0) × 6 = (15, 1.8, 0) in the air, while the block force (3.7, 0, 0) is not
		// scaled.
		characterData.attackDatas[4].antiForceFreezeTime = 0.35f;

		//特殊攻撃１
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 20));

		// Each SpecialAttack holds its own attackDatas list; stages are appended to it and then
		// set through specialAttacks[n].attackDatas[m], where n follows the order the specials are
		// added (0, 1, 2) and m the order of stages within each.
		AttackData aDatas1 = new AttackData("sp-attack1-1", 0.5f, -1, new Vector3[1]{new Vector3(-0.2f, 0.9f, 0)});
		characterData.specialAttacks[0].attackDatas.Add(aDatas1);

		// Stage 1 of sp-attack1 travels by (1.95, 0.1, 0) at speed 3.85 and leaves setGrounded
		// false, while stage 2 sets it true.
		characterData.specialAttacks[0].attackDatas[0].move = new Vector3(1.95f, 0.1f, 0);
		characterData.specialAttacks[0].attackDatas[0].moveSpeed = 3.85f;

		// Unlike the combo entries, these forces are plain vectors with no multiplier; the ground
		// and block forces are both (10, 0, 0).
		characterData.specialAttacks[0].attackDatas[0].attackForce = new Vector3[1]{new Vector3(10.0f, 0.0f, 0)};
		characterData.specialAttacks[0].attackDatas[0].attackForceAir = new Vector3[1]{new Vector3(2.95f, 7, 0)};
		characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new Vector3[1]{new Vector3(10.0f, 0, 0)};

		//move方向に向かう前、そのオフセット（相対位置）移動スピード
		characterData.specialAttacks[0].attackDatas[0].moveOffset = 0.05f;
		//hitfreezeの時間、長いほどhit感が強くなる
		characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.25f;

		//一攻撃に対する、ダメージ
		characterData.specialAttacks[0].attackDatas[0].damage = 0.5f;
		characterData.specialAttacks[0].attackDatas[0].damageAir = 0.3f;

		//攻撃時の効果音
		characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[1]{2};
		//atkに衝突時の効果音
		characterData.specialAttacks[0].attackDatas[0].hitSoundIdx = new int[1]{3};

		characterData.specialAttacks[0].attackDatas[0].setGrounded = false;
		characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit = true;
		characterData.specialAttacks[0].attackDatas[0].emitDust = true;

		//AttackDataクラスのインスタンスを生成
		//移動の向き 移動の早さ
		//爆破力（x方向の力、 y方向の力
		//空中で当たられた時の爆破力

		AttackData aDatas2 = new AttackData("sp-attack1-2", 0.5f, -1, new Vector3[1]{new Vector3(-0.2f, 0.9f, 0)});
		characterData.specialAttacks[0].attackDatas.Add(aDatas2);

		characterData.specialAttacks[0].attackDatas[1].move = new Vector3(1.2f, 0, 0);
		characterData.specialAttacks[0].attackDatas[1].moveSpeed = 1.25f;

		// The ground force (3.75, 12.75, 0) is mostly upward.
		characterData.specialAttacks[0].attackDatas[1].attackForce = new Vector3[1]{new Vector3(3.75f, 12.75f, 0)};
		// Arrays are reference types, so attackForceAir and attackForce now point at the same
		// array; changing an element through either field changes both.
		characterData.specialAttacks[0].attackDatas[1].attackForceAir = characterData.specialAttacks[0].attackDatas[1].attackForce;
		characterData.specialAttacks[0].attackDatas[1].attackForceBlock = new Vector3[1]{new Vector3(8.0f, 0, 0)};

		//攻撃されたかどうか
		characterData.specialAttacks[0].attackDatas[1].hitDown = true;

		//hitfreezeの時間、長いほどhit感が強くなる
		characterData.specialAttacks[0].attackDatas[1].hitFreezeTime = 0.35f;

		//一攻撃に対する、ダメージ
		characterData.specialAttacks[0].attackDatas[1].damage = 1.5f;
		// This stage carries most of the special's damage, 1.5 against 0.5 for stage 1 on the
		// ground.
		characterData.specialAttacks[0].attackDatas[1].damageAir = 1.2f;

		//攻撃時の効果音
		characterData.specialAttacks[0].attackDatas[1].castSoundIdx = new int[1]{4};
		//atkに衝突時の効果音
		characterData.specialAttacks[0].attackDatas[1].hitSoundIdx = new int[1]{5};

		characterData.specialAttacks[0].attackDatas[1].setGrounded = true;
		characterData.specialAttacks[0].attackDatas[1].shakeCamWhenHit = true;
		//設定範囲外の場合、移動できるかどうか
		characterData.specialAttacks[0].attackDatas[1].edgeBouncing = false;
		//特殊攻撃で攻撃範囲外の場合、移動できる速度
		characterData.specialAttacks[0].attackDatas[1].edgeBounceTime = 1;

		//特殊攻撃の爆発力
		characterData.specialAttacks[0].attackDatas[1].knockBackPower = 30;

		//特殊攻撃２
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack2", 22));

		// Single-stage special whose AttackData reuses the SpecialAttack's name and passes 3 as
		// the third argument, where every other entry in this file passes -1.
		AttackData aDatas3 = new AttackData("sp-attack2", 0.5f, 3, new Vector3[1]{new Vector3(-0.2f, 0.9f, 0)});
		characterData.specialAttacks[1].attackDatas.Add(aDatas3);

		// Works out to (3.9, 1.0, 0) × 5 = (19.5, 5, 0) on the ground and (3.9, 1.2, 0) × 4.5 =
		// (17.55, 5.4, 0) in the air.
		characterData.specialAttacks[1].attackDatas[0].attackForce = new Vector3[1]{new Vector3(3.9f, 1.0f, 0) * 5};
		characterData.specialAttacks[1].attackDatas[0].attackForceAir = new Vector3[1]{new Vector3(3.9f, 1.2f, 0) * 4.5f};
		characterData.specialAttacks[1].attackDatas[0].attackForceBlock = new Vector3[1]{new Vector3(15.0f, 0, 0)};

		//攻撃されたかどうか
		characterData.specialAttacks[1].attackDatas[0].hitDown = true;

		characterData.specialAttacks[1].attackDatas[0].move = new Vector3(2.6f, 0, 0);
		//移動の早さ
		characterData.specialAttacks[1].attackDatas[0].moveSpeed = 5.5f;

		characterData.specialAttacks[1].attackDatas[0].hitFreezeTime = 0.35f;

		//一攻撃に対する、ダメージ
		characterData.specialAttacks[1].attackDatas[0].damage = 1.2f;
		// Further down, this entry sets edgeBouncing true with a time of 1.5, the only entry here
		// that turns it on; the dodge attack and sp-attack1 stage 2 set it false.
		characterData.specialAttacks[1].attackDatas[0].damageAir = 0.8f;

		//攻撃時の効果音
		characterData.specialAttacks[1].attackDatas[0].castSoundIdx = new int[1]{4};
		//atkに衝突時の効果音
		characterData.specialAttacks[1].attackDatas[0].hitSoundIdx = new int[1]{5};

		//攻撃時、視野が震えるかを設定する
		characterData.specialAttacks[1].attackDatas[0].shakeCamWhenHit = true;
		//設定範囲外の場合、移動できるかどうか
		characterData.specialAttacks[1].attackDatas[0].edgeBouncing = true;
		//特殊攻撃で攻撃範囲外の場合、移動できる速度
		characterData.specialAttacks[1].attackDatas[0].edgeBounceTime = 1.5f;
		//攻撃時に煙が出るかを設定する
		characterData.specialAttacks[1].attackDatas[0].emitDust = true;

		//特殊攻撃の爆発力
		characterData.specialAttacks[1].attackDatas[0].knockBackPower = 25;

		//特殊攻撃３のはじめの突っ走り段階
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack3", 15));

		// sp-attack3 splits into a jump-in stage with no force or damage set and a landing stage
		// that carries both; OnLerpEnd keys its effect burst on the landing stage's name.
		AttackData aDatas4 = new AttackData("sp-attack3-1", 0.5f, -1, new Vector3[1]{new Vector3(-0.2f, 0.9f, 0)});
		characterData.specialAttacks[2].attackDatas.Add(aDatas4);

		// Moves by (3.2, 3, 0), upward as well as forward; the moveEase and moveTime below are the
		// only ones set anywhere in this file.
		characterData.specialAttacks[2].attackDatas[0].move = new Vector3(3.2f, 3, 0);
		//移動の早さ
		characterData.specialAttacks[2].attackDatas[0].moveSpeed = 3f;

		//攻撃時の効果音
		characterData.specialAttacks[2].attackDatas[0].castSoundIdx = new int[1]{4};
		characterData.specialAttacks[2].attackDatas[0].setGrounded = false;

		characterData.specialAttacks[2].attackDatas[0].moveEase = easeType.jump;
		//動作の時間
		characterData.specialAttacks[2].attackDatas[0].moveTime = 0.45f;

		//move方向に向かう前、そのオフセット（相対位置）
		characterData.specialAttacks[2].attackDatas[0].moveOffset = 0.05f;
		//攻撃時に煙が出るかを設定する
		characterData.specialAttacks[2].attackDatas[0].emitDust = true;

		//特殊攻撃３-2
		AttackData aDatas5 = new AttackData("sp-attack3-2", 0.5f, -1, new Vector3[1]{new Vector3(-0.2f, 0.9f, 0)});
		characterData.specialAttacks[2].attackDatas.Add(aDatas5);

		// (0.5, 2.35, 0) × 5 = (2.5, 11.75, 0), nearly straight up; the next line makes the air
		// force share this same array.
		characterData.specialAttacks[2].attackDatas[1].attackForce = new Vector3[1]{new Vector3(0.5f, 2.35f, 0) * 5};
		characterData.specialAttacks[2].attackDatas[1].attackForceAir = characterData.specialAttacks[2].attackDatas[1].attackForce;
		characterData.specialAttacks[2].attackDatas[1].attackForceBlock = new Vector3[1]{new Vector3(5.0f, 0, 0)};

		//攻撃されたかどうか
		characterData.specialAttacks[2].attackDatas[1].hitDown = true;

		//一攻撃に対する、ダメージ
		characterData.specialAttacks[2].attackDatas[1].damage = 0.8f;
		characterData.specialAttacks[2].attackDatas[1].damageAir = 0.5f;

		characterData.specialAttacks[2].attackDatas[1].hitFreezeTime = 0.3f;

		// A zero move vector; the knockBackPower of 51 set below is the largest in the moveset,
		// above 30 for the dodge attack and sp-attack1.
		characterData.specialAttacks[2].attackDatas[1].move = new Vector3(0, 0, 0);

		//move方向に向かう前、そのオフセット（相対位置）
		characterData.specialAttacks[2].attackDatas[1].moveOffset = 0.05f;

		//atkに衝突時の効果音
		characterData.specialAttacks[2].attackDatas[1].hitSoundIdx = new int[1]{5};

		// setGrounded goes true after stage 1 left it false, the same pairing sp-attack1 uses.
		characterData.specialAttacks[2].attackDatas[1].setGrounded = true;

		//特殊攻撃の爆発力
		characterData.specialAttacks[2].attackDatas[1].knockBackPower = 51;

		//保存方法を設定する。デフォルトで、テキスにより
		characterData.saveMode = SaveFileMode.text;
	}

	/// <summary>
	/// Forwards every special name to the two-argument base overload with 0 as the second argument.
	/// </summary>
	public override void spAttack(string spName){
		base.spAttack(spName , 0);
	}

	/// <summary>
	/// Calls the base handler first, then on frames tagged "sp3Effect" adds a burst of particle
	/// systems 2 and 3, sound 5 at volume 1 and a camera shake.
	/// </summary>
	public override void OnSpriteFrameStart(SpriteFactory.Sprite.FrameEvent frameEvent){
		base.OnSpriteFrameStart(frameEvent);
		if (frameEvent.eventString == "sp3Effect") {
			UnityEngine.Debug.Log("sp3Effect call.");
			// Both emitters use a point 1.3 below the character, so a position of (4, 2, 0) gives
			// (4, 0.7, 0); the two calls differ only in the third argument, true for system 2 and
			// false for system 3.
			emitParticleSystem(
				2,
				new Vector3(transform.position.x, transform.position.y - 1.3f, transform.position.z),
				true,
				false
			);
			emitParticleSystem(
				3,
				new Vector3(transform.position.x, transform.position.y - 1.3f, transform.position.z),
				false,
				false
			);
			playSound(5, 1f);
			MainControl.shakeCam();
		}
	}

	//初期データを生成しセーブする
	public virtual void SaveJSON() {
		//jsonでファイルを保存する
		characterData.saveJSON("player.json");
	}

	//ロードする
	public virtual void LoadJSON(){
		//jsonでファイルをロードする
		characterData = characterData.loadJSON("player.json");
	}

	//データファイルを削除する
	public virtual void DeleteData(){
		//jsonファイルを削除する
		characterData.deleteFile("player.json");
	}

	/// <summary>
	/// Plays the same burst as OnSpriteFrameStart, fired when the lerp for action "sp-attack3-2"
	/// ends; the two blocks are copies, so a change to the effect has to be made in both.
	/// </summary>
	public override void OnLerpEnd(string actionName , int lerpIdx){
		base.OnLerpEnd(actionName , lerpIdx);
		if (actionName == "sp-attack3-2") {
			// Logs the same text as the frame-event handler, so the log alone does not show which
			// of the two paths fired.
			UnityEngine.Debug.Log("sp3Effect call.");
			emitParticleSystem(
				2,
				new Vector3(transform.position.x, transform.position.y - 1.3f, transform.position.z),
				true,
				false
			);
			emitParticleSystem(
				3,
				new Vector3(transform.position.x, transform.position.y - 1.3f, transform.position.z),
				false,
				false
			);
			playSound(5, 1f);
			MainControl.shakeCam();
		}
	}
}
