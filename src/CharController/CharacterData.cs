/*
 * Plain serializable data shared by characters. CharacterData holds stats, current and maximum
 * pools, movement and combat tuning, tags, attack lists and an inventory, while hitData, Inventory
 * and ItemInfo are small records used alongside it. The constructor calls initData, which copies
 * maxHp, maxSp and maxAntiKnockdown into the current values. Because those maximums have no
 * initializers, a newly built object starts with all three at 0, and initData must run again once
 * stats are filled in, as CharacterControl.loadJSON does.
 */
using UnityEngine;
using System.Collections.Generic;
using System; 
using Newtonsoft.Json;

namespace CharController
{
    [System.Serializable]
    public class CharacterData
    {
        public bool isPlayer;
        public races Races;
        public int level;
        public int lp; // life point
        public int maxLp;

        public float hp;
        public float maxHp;
        public float sp;
        public float maxSp;
        public float epRecovery;
        public float epRecoveryMove;
        public float spRecovery;
        public float antiKnockdown;
        public float maxAntiKnockdown;
        public float knockDownRecovery;
        public float damageSPRecovery;
        public float blockSPRecovery;
        public float timeSPRecovery;
        public float damageReduce;
        public int STR;
        public int DEF;
        public int DEX;
        public int INT;
        public int MGD;
        public int MGR;
        public int exp;
        public int expGain;
        public int previous;
        public int next;
        public int koCount; //won count
        public int koCountInGame; //won count
        public int koCountInLife; //won count
        public int maxHitCombos; //combos
        public int maxHitCombosInGame; //combos
        public int totalDamage; //total damage

        public bool jumpEnable;
        public bool jumpAttackEnable;
        public bool jumpAttack2Enable;
        public float jumpDelay;
        public bool reversalEnable;
        public float dodgeCostEP;
        public float dodgeSpeed;
        public float dodgeTime;
        public bool runEnable;
        public float runDelay;
        public float runCostEP;
        public bool blockEnable;
        public float blockCostEP;
        public float blockHitCostEP;
        public bool canSummon;
        public bool throwItem;
        public int scores;
        public string[] targetTags; 
        public string[] alliesTags;       
        public string[] recoverySpriteName;
        public string[] ultraCancelSpriteName;
        public string[] attackAreaName;
        public string[] unAttackSpriteName;
        public string[] blockColliderName;

        [UnityEngine.SerializeField]
        public string version = "1.0.0";
        public string name = string.Empty;
        public string ultraAttackName = string.Empty;
        /// <summary>
        /// ep and maxEp start at -1. While maxEp is -1, recoveryEP adds nothing, and any positive
        /// costEP fails.
        /// </summary>
        public float ep = -1f;
        public float maxEp = -1f;
        /// <summary>
        /// Multiplies DEF in getDamage while antiKnockdown is above zero.
        /// </summary>
        public float antiKnockdownDEF = 1f; //reduce antiKnockdown value when hit
        public int antiKnockdownSound = -1;
        public float antiKnockdownSoundVol = 1f; //sound volume;
        public int hitParticleIdx = -1;
        public int blockParticleIdx = -1;
        public int spCastSoundIdx = -1;
        public int spCastParticleIdx = -1;
        public int reversalParticleIdx = -1;
        public float speed = 1f;
        public float speedZ = 1.5f;
        public float recoveryTime = 2f;
        public int jumpAttackIdx = -1;
        public int jumpAttack2Idx = -1;
        public float jumpPowerX = 1f;
        public float jumpPowerY = 1f;
        public Vector3 reversalForce = Vector3.zero;
        public bool dodgeEnable = true;
        public Vector3 dodgeDistant = Vector3.zero;
        public Vector3 dodgeForce = Vector3.zero;
        public Vector3 dodgeDustPos = Vector3.zero;
        public int dodgeSoundIdx = -1;
        public int dodgeAttackIdx = -1;
        public int dodgeDustIdx = -1;
        public float runSpeed = 1f;
        public float runEndVelocity = 1f;
        public float runJumpPowerX = 1f;
        public int runAttackIdx = -1;
        public int blockHitSoundIdx = -1;
        public float blockHitSoundVol = 1f; //sound volume;
        public bool canFrost = true;
        public float throwItemDelay = 0.35f; //delay attack after throw item.
        public float spSoundVol = 1f;
        public float dodgeSoundVol = 1f;
        public string tag = string.Empty;
        public int maxInventory = 4; //max inventory space
        /// <summary>
        /// Created with its itemsList left null, so the list must be assigned before the inventory
        /// methods that read it are used.
        /// </summary>
        public Inventory inventory = new Inventory();

        public float comboHitReduceDamage = 0.25f;
        /// <summary>
        /// Seconds a player's combo window lasts after each hit; getDamage and getAirDamage copy it
        /// into the controller's timer.
        /// </summary>
        public float comboHitCheckTime = 3f;
        /// <summary>
        /// Number of hits a player must already have taken on the ground, or in the air for
        /// comboHitStartCountAir, before combo damage reduction begins.
        /// </summary>
        public float comboHitStartCount = 3f;
        public float comboHitStartCountAir = 1f;
        /// <summary>
        /// Upper limit on the combo reduction fraction; 0.8 removes at most 80% of a hit.
        /// </summary>
        public float comboHitMaxReduce = 0.8f;
        public List<AttackData> attackDatas = new List<AttackData>();
        public List<SpecialAttack> specialAttacks = new List<SpecialAttack>();
        public List<specialMoveInput> commandList = new List<specialMoveInput>();

        public CharacterData()
        {
            this.initData();
        }

        public void initData()
        {          
            hp = this.maxHp;
            sp = this.maxSp;
            antiKnockdown = this.maxAntiKnockdown;
            // Overwrites any configured or loaded value each time initData runs, including after
            // loadJSON.
            comboHitMaxReduce = 0.8f;
        }
    }
    [System.Serializable]
    public class hitData
    {
        public Coroutine process;
        public string objName;
        public string hitColliderName;
        public bool isBasicAttack;

        public hitData() { }
        /// <summary>
        /// basicAttack defaults to false, so a hit is treated as non-basic unless stated otherwise.
        /// </summary>
        public hitData(string name, string collider, bool basicAttack = false) {
            objName = name;
            hitColliderName = collider;
            isBasicAttack = basicAttack;
        }
    }

    [System.Serializable]
    public class Inventory
    {
        public int maxSpace;
        /// <summary>
        /// Index into itemsList of the item in use. Inventory methods reset it to 0 when it points
        /// at nothing.
        /// </summary>
        public int selectedItem;
        public List<ItemInfo> itemsList;
    }

    [System.Serializable]
    public class ItemInfo
    {
        public string name;
        public string itemName; //not use
        public string displayName;
        public string animationName; //use only item is an animations item.
        public List<AttackData> attackData;
        /// <summary>
        /// Slots whose qty falls to zero or below stay in the list, and getItem treats them as free
        /// space.
        /// </summary>
        public int qty; //item quantity
        public int maxQty;
        public float chargeTime;
        public float cooldownTime;
        public float buffLifeTime;

        private float _charge;
        private float _cooldown;
    }
}
