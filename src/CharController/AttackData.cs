/*
 * Describes one attack as a plain serializable record: its names and hit reaction, forces applied
 * on the ground, in the air and when blocked, movement during the attack, freeze and slow-motion
 * timing, damage values, sound and particle indices, and options for spawning an object. The
 * constructors fill only the name, freeze values, particle offsets, reaction and combo flag. Every
 * other field keeps its declared default. Clone builds a separate copy through a JSON round trip.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace CharController
{
	[System.Serializable]
	public class AttackData
	{
		public string name = string.Empty;
		public string[] hitName;
		public string particleName = string.Empty;
		public string attackReaction;
		/// <summary>
		/// Each force array starts with exactly one vector: zero on the ground, (1.3, 7.5, 0) in
		/// the air and (5, 0, 0) when blocked. Element 0 therefore exists until a caller replaces
		/// the array.
		/// </summary>
		public Vector3[] attackForce = new Vector3[1]{Vector3.zero};
		public Vector3[] offsetParticle;
		public Vector3[] attackForceAir = new Vector3[1]{new Vector3(1.3f, 7.5f, 0)};
		public Vector3[] attackForceBlock = new Vector3[1]{new Vector3(5f, 0, 0)};
		public Vector3 move = Vector3.zero;
		public float moveOffset = 0.12f;
		public float moveSpeed;
		public float moveSpeedStart;
		public float moveSpeedEnd;
		public float moveSpeedZ;
		public float moveDelay;
		public float moveTime;
		public float hitFreezeTime = 0.05f;
		public float antiForceFreezeTime = 0.1f;
		public int freezeFrameIdx = -1;
		public float costEP;
		public int hitScores;
		public int blockSoundIdx = -1;
		public int breakSoundIdx = -1;
		public int particleIdx = -1;
		public int[] castSoundIdx;
		public int[] hitSoundIdx;
		public int hitParticleIdx = -1;
		public float castSoundVol = 1f;
		public float hitSoundVol = 1f;
		public float blockSoundVol = 1f;
		public float breakSoundVol = 1f;
		public float castSoundDelay;
		public bool hitDown;
		public bool isAnimate = true;
		public bool setGrounded = true;
		public bool edgeBouncing;
		public bool emitDust;
		public bool slowMotWhenHit;
		public bool useWhenVisible;
		public bool pauseParticleWhenHit;
		public float knockBackPower = 10f;
		public float edgeBounceTime = 1.5f;
		public float slowMotSpeed = 0.7f;
		public float slowMotTime = 1f;
		public float damage;
		public float damageAir;
		public float actualDamage;
		public float actualDamageAir;
		public float magicDamage;
		public float actualMagicDamage;
		public float rangeDamage;
		public float actualRangeDamage;
		public float hitChecking = 0.7f;	//攻擊偵測有效時間百分比，0.7代表有效時間為整個攻擊動畫的70%，剩下30%為結束殘影
		public bool isSPAttack;	//必殺技
		public bool isBasicCombo;	//是否為普通連續技
		public bool shakeCamWhenHit;
		public FollowTarget followTarget;
		public bool createObject;
		public string createObjectName = string.Empty;
		public string createObjectLocator = string.Empty;
		public string createObjectSummonName = string.Empty;
		public int createObjectCount = 1;
		public float createObjectDelay;
		public float createObjectLifeTime = 0.5f;
		public float createObjectColliderDuration = 0.5f;
		public float createObjectColliderStart = 0;
		public float createObjectRandomEndRange = 0;
		public Vector3 createObjectOffset = Vector3.zero;
		public Vector3 createObjectForce = Vector3.zero;
		public Vector3 createObjectTorque = Vector3.zero;
		public CreateObjectType createObjectType;
		public ObjectAttackType createObjectAttackType;
		public FollowTarget createObjectFollowType;
		public bool createObjectDisableOnHit = true;
		public bool createObjectKillWhenHit;
		public bool createObjectUseLocatorRotation = true;
		public bool createObjectFlip = true;
		public bool createObjectAimTarget;
		public bool createObjectHitExplode;
		public bool createObjectOnGround;
		public bool createObjectUseLocator;
		public bool createObjectUseLocatorDir;
		public bool createObjectRotateByVelocity;
		public bool createObjectUpdateTargetPos;
		public int createObjectExplodeSoundIdx = -1;
		public float createObjectExplodeSoundVol = 1f;
		public easeType moveEase = easeType.linear;

		// temp data
		public float _jumpStartVelocityY;

		/// <summary>
		/// Leaves every field at its declared default, so hitName, offsetParticle, attackReaction
		/// and the sound index arrays stay null.
		/// </summary>
		public AttackData()
		{
		}

		/// <summary>
		/// Gives offsetParticle a single zero offset and the reaction "hit1". hitName stays null.
		/// </summary>
		public AttackData(string Name, float HitFreezeTime)
		{
			name = Name;
			hitFreezeTime = HitFreezeTime;
			offsetParticle = new Vector3[] { Vector3.zero };
			attackReaction = "hit1";
		}

		/// <summary>
		/// Keeps the default hitFreezeTime of 0.05. The given arrays are stored by reference, not
		/// copied.
		/// </summary>
		public AttackData(string Name, string[] HitName, Vector3[] OffsetParticle)
		{
			name = Name;
			hitName = HitName;
			offsetParticle = OffsetParticle;
			attackReaction = "hit1";
		}

		public AttackData(string Name, string[] HitName, Vector3[] OffsetParticle, string AttackReaction)
		{
			name = Name;
			hitName = HitName;
			offsetParticle = OffsetParticle;
			attackReaction = AttackReaction;
		}

		public AttackData(string Name, float HitFreezeTime, Vector3[] OffsetParticle)
		{
			name = Name;
			hitFreezeTime = HitFreezeTime;
			offsetParticle = OffsetParticle;
			attackReaction = "hit1";
		}
		
		public AttackData(string Name, float HitFreezeTime, Vector3[] OffsetParticle, string AttackReaction)
		{
			name = Name;
			hitFreezeTime = HitFreezeTime;
			offsetParticle = OffsetParticle;
			attackReaction = AttackReaction;
		}

		/// <summary>
		/// Setting isBasicCombo to false only repeats its default, so this overload and the next
		/// differ only in that flag.
		/// </summary>
		public AttackData(string Name, float HitFreezeTime, int FreezeFrameIdx, Vector3[] OffsetParticle)
		{
			name = Name;
			hitFreezeTime = HitFreezeTime;
			freezeFrameIdx = FreezeFrameIdx;
			offsetParticle = OffsetParticle;
			attackReaction = "hit1";
			isBasicCombo = false;
		}

		public AttackData(string Name, float HitFreezeTime, int FreezeFrameIdx, Vector3[] OffsetParticle, bool IsBasicCombo)
		{
			name = Name;
			hitFreezeTime = HitFreezeTime;
			freezeFrameIdx = FreezeFrameIdx;
			offsetParticle = OffsetParticle;
			attackReaction = "hit1";
			isBasicCombo = IsBasicCombo;
		}
		
		/// <summary>
		/// None of the constructors set damage, forces or sounds. Callers assign those on the new
		/// instance, as bombSoldierAI does.
		/// </summary>
		public AttackData(string Name, float HitFreezeTime, int FreezeFrameIdx, Vector3[] OffsetParticle, string AttackReaction, bool IsBasicCombo)
		{
			name = Name;
			hitFreezeTime = HitFreezeTime;
			freezeFrameIdx = FreezeFrameIdx;
			offsetParticle = OffsetParticle;
			attackReaction = AttackReaction;
			isBasicCombo = IsBasicCombo;
		}

		//寫成函數
		public static T Clone<T>(T source)
		{
		    // For AttackData this holds through its [System.Serializable] attribute. A type
		    // without the attribute throws ArgumentException before any JSON work.
		    if (!typeof(T).IsSerializable)
		    {
				throw new System.ArgumentException("The class type is not serializable", "source");
		    }
		    // With Replace, collection members come back as newly created instances holding only
		    // the serialized values. They are not merged into collections made by the type's
		    // initializers.
		    var deserializeSettings1 = new Newtonsoft.Json.JsonSerializerSettings
		    {
		        // this will do the magic and create deep copy
		        ObjectCreationHandling = ObjectCreationHandling.Replace,
		    };
			// Every array in the result is rebuilt from the JSON text, so the copy shares no
			// arrays with source. A null source serializes to "null" and comes back as null.
			T temp = JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source), deserializeSettings1);
   			return temp;
		}
	}
}
