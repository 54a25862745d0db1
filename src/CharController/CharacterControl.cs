/*
 * Runtime character logic built on CharacterData. It turns stat multipliers into per-attack
 * damage, applies incoming hits using defense, random spread, combo and anti-knockdown rules, and
 * ticks cooldowns, EP, knockdown and combo timers once per fixed step. It also manages the item
 * inventory and saves or loads the whole object as JSON under persistentDataPath.
 * calculateAllAttackData caches STR, MGD and DEX products on each AttackData, so it must run again
 * after stats change before getDamage and getAirDamage can see them. Hit handling shares
 * _gotHitCount, _comboHitCheckTime and the two anti-knockdown flags with gotHitCheckTimer,
 * isBreakAntiKnock, knockDownRecover and wakeupReset.
 */
using UnityEngine;
using System.Collections.Generic;
using System; 
using System.IO; 
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace CharController
{
    [Serializable]
    public class CharacterControl : CharacterData
    {
        /// <summary>
        /// Holds the attacker name passed to the last hit taken while hp was above zero. The
        /// killing blow is still recorded, because the check runs before hp is reduced.
        /// </summary>
        string _lastAttacker = string.Empty;

        /// <summary>
        /// Holds the result of the latest getDamage or getAirDamage call, which the totalDamage
        /// property reads.
        /// </summary>
        float _totalDamage;
        float _magicDamage;
        float _rangeDamage;
        /// <summary>
        /// Fractional spread that randomOffset uses when no offset is given: 0.05 makes a hit of
        /// 100 land between 95 and 105.
        /// </summary>
        float _damageOffset = 0.05f;
        /// <summary>
        /// Seconds left before the combo hit count resets. Each player hit refills it from
        /// comboHitCheckTime, and gotHitCheckTimer drains it.
        /// </summary>
        float _comboHitCheckTime;
        /// <summary>
        /// _breakAntiKnock is set when a hit drops antiKnockdown below 1. _hasBreakAntiKnock
        /// records that isBreakAntiKnock has already reported that break, so each break is reported
        /// once.
        /// </summary>
        bool _breakAntiKnock;
        bool _hasBreakAntiKnock;
        /// <summary>
        /// Counts hits taken since the combo window last expired or wakeupReset ran; it is a float
        /// but goes up by one per hit.
        /// </summary>
        float _gotHitCount;

        //save
        public string mountName = "saveData";
        /// <summary>
        /// Defaults to binary, in which saveJSON and loadJSON both refuse to work, so JSON mode
        /// must be set before saving or loading.
        /// </summary>
        public SaveFileMode saveMode = SaveFileMode.binary;

        public bool isFlyingObject; //for flying object destroy

        public int gotHitCount {
            get { return (int)this._gotHitCount; }
        }

        public void initialize()
        {
        }

        public string lastHitCharacter {
            get {
                return _lastAttacker;
            }
        }

        /// <summary>
        /// Hides the inherited int field of the same name. Through a CharacterControl reference it
        /// returns the last hit's damage, rounded down, as text.
        /// </summary>
        public string totalDamage {
            get { return Mathf.FloorToInt(_totalDamage).ToString(); }                
        }

        /// <summary>
        /// Adds the raw damage multipliers of the attack, not the stat-scaled actual values, and
        /// caps the sum at 1; for example 0.6 + 0.3 + 0.4 = 1.3 returns 1. No lower bound is
        /// applied.
        /// </summary>
        public float GetVibrationLevel(AttackData atkData) 
        {
            float val = (atkData.damage + atkData.magicDamage + atkData.rangeDamage);
            if (val > 1f)
                val = 1f; //limit max to 1;
            return val;
        }

        #region load, save
        public void Load()
        {
         
        }

        public bool isFileExists(string filePath)
        {           
            return File.Exists(filePath);
        }

        public bool saveJSON()
        {
            return saveJSON("tmpCharacter.json");
        }

        /// <summary>
        /// Writes to persistentDataPath; in binary mode nothing is written and the method returns
        /// false.
        /// </summary>
        public bool saveJSON(string fileName)
        {
            string filePath = Application.persistentDataPath + "/" + fileName; 
            string json = JsonConvert.SerializeObject(this);
            if (saveMode == SaveFileMode.binary) //Binary save method is outdate. DO NOT use it.
            {
                Debug.LogError("No Binary save support !!");
                return false;
            }
            else
            {
                StreamWriter sw = null;
                // File.CreateText creates the file, or overwrites it if one already exists at
                // filePath.
                sw = File.CreateText(filePath);
                sw.Write(json);
                sw.Close();
            }

            Debug.Log("File has been save. Save mode: " + saveMode.ToString());
            return true;
        }


        public CharacterControl loadJSON()
        {
            return loadJSON("tmpCharacter.json");
        }

        /// <summary>
        /// Builds a new CharacterControl from the file rather than updating this one. It returns
        /// null when the file is missing, the mode is binary, or the JSON deserializes to null.
        /// </summary>
        public CharacterControl loadJSON(string fileName)
        {
            string filePath = Application.persistentDataPath + "/" + fileName; 
            if (isFileExists(filePath))
            {
                string json = string.Empty;
                CharacterControl cc = null;
                if (saveMode == SaveFileMode.binary)
                {                               
                    cc = null;
                    Debug.LogError("Binary mode no longer be use.");
                }
                else
                {
                    if (fileName == string.Empty)
                    {
                        Debug.LogError("Error: file name not assign.");
                        return null;
                    }
                    StreamReader sr = new StreamReader(filePath);
                    json = sr.ReadToEnd();

                    // Deserialization runs the CharacterData constructor before the stored fields
                    // are applied, so the initData call below is what refills the current values
                    // from the loaded maximums.
                    cc = JsonConvert.DeserializeObject<CharacterControl>(json);
                    sr.Close();
                    Debug.Log("Loaded file " + fileName + ":\n" + json);
                }
                Debug.Log("Loaded File " + filePath + "."); 
                if (cc == null)
                    return null;
                // initData replaces the saved hp, sp and antiKnockdown with their maximums and
                // resets comboHitMaxReduce. calculateAllAttackData then rebuilds the cached damage
                // values from the loaded stats.
                cc.initData();
                cc.calculateAllAttackData();
                return cc;
            }
            else
            {
                Debug.LogWarning("Save file: '" + fileName + "' not found.");
            }
            return null;
        }

        /// <summary>
        /// Deletes a file.
        /// </summary>
        /// <returns><c>true</c> if file deleted; otherwise, <c>false</c>.</returns>
        public bool deleteFile()
        {
            return deleteFile("tmpCharacter.json");
        }

        /// <summary>
        /// Deletes the file.
        /// </summary>
        /// <returns><c>true</c> if file deleted; otherwise, <c>false</c>.</returns>
        /// <param name="fileName">File name.</param>
        public bool deleteFile(string fileName)
        {
            string filePath = Application.persistentDataPath + "/" + fileName;
            // File.Delete raises no error when the file is missing, so this returns true whether
            // or not anything was removed.
            File.Delete(filePath);
            Debug.Log("Deleted " + fileName);
            return true;
        }
        #endregion
        #region character data

		/// <summary>
		/// Uses the first row whose LEVEL equals lv; if no row matches, no stats change.
		/// </summary>
		public void setCharacterData(CharacterLevelData[] cld, int lv) {
			foreach (CharacterLevelData clv in cld) {
                if (clv.LEVEL == lv) {
					setCharacterData(clv);
					break;
				}
			}
		}

		/// <summary>
		/// Copies every base stat for that level and refills hp and sp to the new maximums. Unlike
		/// updateCharacterData, it also overwrites exp with the table's EXP.
		/// </summary>
		public void setCharacterData(CharacterLevelData cld) {
            level = cld.LEVEL;
			maxHp = cld.HP;
            hp = cld.HP;
            maxSp = cld.SP;
            sp = cld.SP;
            STR = cld.STR;
            DEF = cld.DEF;
            DEX = cld.DEX;
            INT = cld.INT;
            MGD = cld.MGD;
            MGR = cld.MGR;
            exp = cld.EXP;
            next = cld.NEXT; 

            Debug.Log("Set base level data: level " + level);
		}

		public void updateCharacterData(CharacterLevelData[] cld, int lv) {
			foreach (CharacterLevelData clv in cld) {
                if (clv.LEVEL == lv) {
					updateCharacterData(clv);
					break;
				}
			}
		}

		/// <summary>
		/// Same as setCharacterData except that exp is left as it is, so accumulated experience
		/// survives a stat refresh.
		/// </summary>
		public void updateCharacterData(CharacterLevelData cld) {
            level = cld.LEVEL;
			maxHp = cld.HP;
			hp = cld.HP;
			maxSp = cld.SP;
			sp = cld.SP;
			STR = cld.STR;
			DEF = cld.DEF;
			DEX = cld.DEX;
			INT = cld.INT;
			MGD = cld.MGD;
			MGR = cld.MGR;
			next = cld.NEXT; 

            Debug.Log("Update base level data: level " + level);
		}

        /// <summary>
        /// Loads the row for level + 1 through setCharacterData, so exp becomes that row's EXP and
        /// hp and sp are refilled. If there is no row for the next level, nothing changes.
        /// </summary>
        public void characterLvUp(CharacterLevelData[] cld)
        {
            setCharacterData(cld, level + 1);
        }

        /// <summary>
        /// Subtracts one fixed timestep per call. When the window set by the last player hit runs
        /// out, the hit count drops to zero so combo damage reduction starts over.
        /// </summary>
        public void gotHitCheckTimer()
        {
            this._comboHitCheckTime -= Time.fixedDeltaTime;
            if (this._comboHitCheckTime < 0f) {
                this._comboHitCheckTime = 0f;
                this._gotHitCount = 0f;
            }
            return;
        }

        /// <summary>
        /// Only skills with a positive coolDownTime tick. Each call counts _curCoolDown down by one
        /// fixed timestep and holds it at zero.
        /// </summary>
        public void skillCoolDownRecovery() {
            for (int i = 0; i < this.specialAttacks.Count; i++) {              
                if (this.specialAttacks[i].coolDownTime > 0f) {
                    this.specialAttacks[i]._curCoolDown -= Time.fixedDeltaTime;
                    if (this.specialAttacks[i]._curCoolDown <= 0f)
                        this.specialAttacks[i]._curCoolDown = 0f;
                }
            }
        }

        /// <summary>
        /// Checks only the first special attack with that name. A zero coolDownTime means it never
        /// cools down, and an unknown name also returns false.
        /// </summary>
        public bool isSkillCoolingDown(string spName) {
            for (int i = 0; i < this.specialAttacks.Count; i++) {
                if (this.specialAttacks[i].name == spName) {
                    if (this.specialAttacks[i].coolDownTime == 0f)
                        return false;
                    return this.specialAttacks[i]._curCoolDown > 0f;                   
                }
            }
            return false;
        }

        /// <summary>
        /// Calculates all attack data.
        /// </summary>
        public void calculateAllAttackData()
        {
            // Sets flags per list: entries in attackDatas become basic combo hits, and entries
            // under specialAttacks become SP attacks.
            foreach (AttackData ai in attackDatas)
            {                
                calculateAttackData(ai);
                ai.isBasicCombo = true;
                ai.isSPAttack = false;
            }
            foreach (SpecialAttack sa in specialAttacks) {
                foreach (AttackData ai in sa.attackDatas)
                {     
                    calculateAttackData(ai);
                    ai.isSPAttack = true;
                    ai.isBasicCombo = false;
                }
            }
        }

        /// <summary>
        /// Calculate attack data. 
        /// </summary>
        /// <param name="ad">Ad.</param>
        public void calculateAttackData(AttackData ad)
        {       
            // Treats a negative damageAir, or one at or below 0.1 when damage is at least 0.1, as
            // unset and copies damage into it. For example, damage 1.2 with damageAir 0 gives
            // damageAir 1.2, and with STR 10 both actual values become 12.
            if (ad.damageAir < 0) ad.damageAir = ad.damage;
            if (ad.damage >= 0.1f && ad.damageAir <= 0.1f)  ad.damageAir = ad.damage; //patch for zero default number       
            ad.actualDamage = STR * ad.damage;            
            ad.actualDamageAir = STR * ad.damageAir;
            ad.actualMagicDamage = MGD * ad.magicDamage;   
            ad.actualRangeDamage = DEX * ad.rangeDamage;

            // calculate jump velocity depen on it's moving time. works only jump types.
            if (ad.moveEase == easeType.jump || ad.moveEase == easeType.jumpToPosition)
            {
                // Computes the launch speed that brings a body back to its start height after
                // moveTime seconds under gravity, v = g·t/2; with gravity.y = -9.81 and moveTime 1
                // this gives 4.905.
                ad._jumpStartVelocityY = (-ad.moveTime * Physics.gravity.y) / 2f;
            }
        }
 
        /// <summary>
        /// Regenerates antiKnockdown by knockDownRecovery per second while it is below
        /// maxAntiKnockdown, first raising negative values to zero.
        /// </summary>
        public void knockDownRecover()
        {
            if (this.antiKnockdown < this.maxAntiKnockdown)
            {
                if (this.antiKnockdown < 0f)
                    this.antiKnockdown = 0f;

                if (this.antiKnockdown >= this.maxAntiKnockdown)
                {
                    this.antiKnockdown = this.maxAntiKnockdown;
                }
                else
                {
                    this.antiKnockdown += this.knockDownRecovery * Time.fixedDeltaTime;
                    // Once recovery passes 10, isBreakAntiKnock can report a later break again.
                    if (antiKnockdown > 10f)
                        _hasBreakAntiKnock = false; //reset back to false for new stack.
                }
            }            
        }

        /// <summary>
        /// Subtracts the antiKnockdown value.
        /// </summary>
        /// <param name="value">subtract value</param>
        public void subtractAntiKnockdown(float value) {
            this.antiKnockdown -= value;
            if (this.antiKnockdown < 0f) {
                this.antiKnockdown = 0f; 
            }
        }

        /// <summary>
        /// Reset after wakeup from knockdown.
        /// </summary>
        public void wakeupReset() {
            // Refills anti-knockdown and clears both break flags and the combo hit count, so the
            // next combo starts from full.
            antiKnockdown = maxAntiKnockdown; //reset anti-knockdown;
            _breakAntiKnock = false;
            _hasBreakAntiKnock = false;
            _gotHitCount = 0;
        }

 
        /// <summary>
        /// Gives extra defense to players only, based on the hp ratio: above 80% of maxHp it
        /// returns -1 at once (dmgSecs is not applied), below 50% it gives +1, and below 25% +3 in
        /// total. For example, maxHp 100 and hp 20 give 3, or 2.1 with dmgSecs. Non-players always
        /// get 0. Because it is subtracted along with DEF, -1 makes each hit on a healthy player
        /// one point stronger.
        /// </summary>
        public float getBonusDEF(bool dmgSecs = false) {
            float val = 0;
            if (this.isPlayer)
            {     
                if (this.hp > (this.maxHp * 4f / 5f))
                {
                    val -= 1f;
                    return val;
                }
                if (this.hp < (this.maxHp * 2f / 4f))
                {
                    val += 1f;
                }
                if (this.hp < (this.maxHp * 1f / 4f))
                {
                    val += 2f;
                }
            }
            else {
                return 0;
            }

            //reduce damage per sec
            if (dmgSecs)
                return val * .7f; 
            
            return val;
        }

        /// <summary>
        /// Gets the damage.
        /// </summary>
        /// <param name="damage">Damage.</param>
        public void getDamage(float damage) {
            this.hp -= damage;
        }

        /// <summary>
        /// Gets the damage with AttackData.
        /// </summary>
        /// <param name="atkInfo">Atk info.</param>
        public void getDamage(AttackData atkInfo, string lastAttacker)
        {
            float bonusDEF = 0f;
            bonusDEF = getBonusDEF();
  
            if (this.hp > 0) {
                this._lastAttacker = lastAttacker;
            }

            // While antiKnockdown is above zero, DEF is scaled by antiKnockdownDEF; otherwise
            // plain DEF is used. Physical damage gets the random spread and is floored at zero
            // before the other parts are added.
            if (this.antiKnockdown > 0)
            {
                this._totalDamage = Mathf.Floor(randomOffset(atkInfo.actualDamage) - ((DEF * this.antiKnockdownDEF) + bonusDEF));
            }
            else
            {
                this._totalDamage = Mathf.Floor(randomOffset(atkInfo.actualDamage) - (DEF + bonusDEF));
            }

            if (this._totalDamage <= 0)
                this._totalDamage = 0;

            // Range damage is also reduced by DEF, while magic damage skips the random spread and
            // is reduced by MGR.
            this._rangeDamage = Mathf.Floor(randomOffset(atkInfo.actualRangeDamage) - (DEF + bonusDEF));
            if (this._rangeDamage < 0f)
                this._rangeDamage = 0f;

            this._magicDamage = Mathf.Floor(atkInfo.actualMagicDamage - (MGR + bonusDEF));
            if (this._magicDamage < 0f)
                this._magicDamage = 0f;

            //total damage calculate
            this._totalDamage += this._magicDamage + this._rangeDamage;
            // For example, physical 100 against DEF 10 gives 90, magic 20 against MGR 5 gives 15,
            // and range 0 gives 0, so the total is 105 before the combo and damageReduce cuts. The
            // sum never drops below 1.
            if (this._totalDamage < 1f)
                this._totalDamage = 1f; //min damage is 1.

            if (this.isPlayer)
            {
                // Each player hit beyond comboHitStartCount cuts damage by 30%, capped at
                // comboHitMaxReduce. With 5 earlier hits and a start count of 3, 60% is removed,
                // so 105 becomes 42. The count only goes up at the end of this method, so it
                // counts earlier hits.
                if (this._gotHitCount > this.comboHitStartCount)
                {                    
                    float dmgPercentReduce = (this._gotHitCount - this.comboHitStartCount) * 0.3f;
                    if (dmgPercentReduce > this.comboHitMaxReduce)
                        dmgPercentReduce = this.comboHitMaxReduce;

                    this._totalDamage = this._totalDamage - (this._totalDamage * dmgPercentReduce);
                    Debug.Log("Player got hit count: " + this._gotHitCount + " reduce damage -" + (dmgPercentReduce * 100) + "% = " + this._totalDamage);
                }
                // Restarts the combo window that gotHitCheckTimer drains.
                this._comboHitCheckTime = this.comboHitCheckTime;
            }

            // damageReduce is a fraction of the remaining damage; for example, 0.25 removes a
            // quarter.
            if (damageReduce > 0f)
            {
                this._totalDamage -= (this._totalDamage * damageReduce);
                Debug.Log(name + " damage reduce: " + (damageReduce * 100) + "%");
            }

            // Keeps every landed hit at 1 or more, even when damageReduce is 1 or greater.
            if (this._totalDamage <= 0f)
                this._totalDamage = 1f;
        
            this.hp -= this._totalDamage;
            // Knockback wears anti-knockdown down; knockDownRecover regenerates it and wakeupReset
            // refills it.
            this.antiKnockdown -= atkInfo.knockBackPower;

            // sp gains a flat damageSPRecovery for each hit taken, and hp is then held between 0
            // and maxHp.
            this.sp += this.damageSPRecovery; //recovery sp by damage percentage
            if (this.hp < 0f) { this.hp = 0f; }
            if (this.hp > maxHp)
                this.hp = maxHp;

            // Latches a break at most once per stack. It needs antiKnockdown below 1, no break
            // already reported, and a character that has anti-knockdown at all.
            if (this.antiKnockdown < 1f && _hasBreakAntiKnock == false && maxAntiKnockdown > 0f) {
                _breakAntiKnock = true;
            }

            this._gotHitCount++;
        }

        /// <summary>
        /// Detect anti hit break or false?
        /// </summary>
        /// <returns><c>true</c>, if anti knockdown break <c>false</c> otherwise.</returns>
        public bool isBreakAntiKnock() {
            // Returns true only on the first call after a break, then sets _hasBreakAntiKnock so
            // later calls return false until knockDownRecover passes 10 or wakeupReset runs.
            if (this._breakAntiKnock && this._hasBreakAntiKnock == false) {
                this._hasBreakAntiKnock = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the damage by attackInfo while on air.
        /// </summary>
        /// <param name="atkInfo">Atk info.</param>
        public void getAirDamage(AttackData atkInfo, string lastAttacker)
        {
            float bonusDEF = 0f;
            bonusDEF = getBonusDEF();

            if (this.hp > 0) {
                this._lastAttacker = lastAttacker;
            }

            this._totalDamage = Mathf.Floor(randomOffset(atkInfo.actualDamageAir) - (DEF + bonusDEF));
            this._rangeDamage = Mathf.Floor(randomOffset(atkInfo.actualRangeDamage) - (DEF + bonusDEF));
            this._magicDamage = Mathf.Floor(atkInfo.actualMagicDamage - (MGR + bonusDEF));
            if (this._totalDamage < 0f)
                this._totalDamage = 0f;
            if (this._rangeDamage < 0f)
                this._rangeDamage = 0f;
            if (this._magicDamage < 0f)
                this._magicDamage = 0f;
            this._totalDamage += this._magicDamage + this._rangeDamage;
            if (this._totalDamage < 1f)
                this._totalDamage = 1f;

            if (this.isPlayer)
            {
                if (this._gotHitCount > this.comboHitStartCountAir)
                {
                    // Air combos reduce faster: with comboHitStartCountAir 1 and 3 earlier hits,
                    // (3 - 1) × 0.35 = 70% is removed, capped at comboHitMaxReduce.
                    float dmgPercentReduce = (this._gotHitCount - this.comboHitStartCountAir) * 0.35f; //35%
                    if (dmgPercentReduce > this.comboHitMaxReduce)
                        dmgPercentReduce = this.comboHitMaxReduce;

                    this._totalDamage = this._totalDamage - (this._totalDamage * dmgPercentReduce);
                    Debug.Log("Player got hit count(air): " + this._gotHitCount + " reduce damage -" + (dmgPercentReduce * 100) + "%");
                }
                this._comboHitCheckTime = this.comboHitCheckTime;
            }

            if (damageReduce > 0f)
            {
                this._totalDamage -= (this._totalDamage * damageReduce);
                Debug.Log(name + " damage reduce: " + (damageReduce * 100) + "%");
            }
                
            this.hp -= this._totalDamage;
            if (this.hp < 0f) { this.hp = 0f; }
            this._gotHitCount++;
        }

        /// <summary>
        /// A negative offset, the default, falls back to _damageOffset. Random.Range with floats
        /// can return either bound, so 100 with 0.05 yields a value from 95 to 105.
        /// </summary>
        public float randomOffset(float damage, float offset = -1f)
        {
            if (offset < 0f)
                offset = this._damageOffset;

            return UnityEngine.Random.Range(damage - (damage * offset), damage + (damage * offset));
        }

        public SpecialAttack findSpecialAttackData(string name)
        {
            foreach (SpecialAttack sa in specialAttacks)
            {
                if (sa.name == name)
                    return sa;
            }
            return null;
        }

        /// <summary>
        /// Searches basic attacks before special attacks, so a name in both resolves to the basic
        /// one. As a side effect, isSPAttack is set on the AttackData it finds.
        /// </summary>
        public AttackData findAttackData(string name)
        {
            AttackData data = null;
            data = this.attackDatas.Find(item => item.name == name);
            if (data != null)
            {
                //attackDatas is basic attack.
                data.isSPAttack = false;
                return data;
            }

            foreach (SpecialAttack sa in specialAttacks) {
                data = sa.attackDatas.Find(item => item.name == name);
                if (data != null)
                {
                    data.isSPAttack = true;
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches only the first item with that name, and returns null if the item or the attack
        /// is not found.
        /// </summary>
        public AttackData findItemAttackData(string itemName, string name) {
            ItemInfo itemInfo = null;
            AttackData data = null;
            itemInfo = this.inventory.itemsList.Find(item => item.name == itemName);
            if (itemInfo != null)
            {
                data = itemInfo.attackData.Find(data2 => data2.name == name);
                if (data != null)
                    return data;
            }

            return null;
        }

        /// <summary>
        /// Returns the first matching attack across all items in list order, skipping null entries.
        /// </summary>
        public AttackData findItemAttackData(string name) {
            foreach (ItemInfo ii in this.inventory.itemsList)
            {
                foreach (AttackData ad in ii.attackData) {
                    if (ad != null && ad.name == name)
                        return ad;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the item that owns the first attack with that name, in list order.
        /// </summary>
        public ItemInfo findItemByAttackDataName(string name) {
            foreach (ItemInfo ii in this.inventory.itemsList)
            {
                foreach (AttackData ad in ii.attackData) { 
                    if (ad.name == name)
                        return ii;
                }            
            }
            return null;
        }

		public void blockRecovery()
		{
            this.sp += this.blockSPRecovery;
		}

        /// <summary>
        /// Recoverys the SP by number of attacks.
        /// </summary>
        /// <param name="myAtkInfo">My atk info.</param>
        /// <param name="totalHitCount">Total hit count.</param>
        public void recoverySP(AttackData myAtkInfo, int totalHitCount)
        {
            // Scales sp gain by combo length: up to 10 hits gives a third of spRecovery, 11 to 19
            // gives half, and 20 or more gives the full amount. With spRecovery 30 and 15 hits, sp
            // rises by 15 and is then capped at maxSp.
            if (totalHitCount <= 10)
                this.sp += this.spRecovery / 3f;
            else if (totalHitCount > 10 && totalHitCount < 20)
                this.sp += this.spRecovery / 2f;
            else
                this.sp += this.spRecovery;

            if (this.sp > this.maxSp)
                this.sp = this.maxSp;

        }

        /// <summary>
        /// costs EP per second.
        /// </summary>
        /// <param name="value">Value.</param>
        public bool costEPPerSecs(float value) {
            // Converts a per-second cost into one fixed step's share; for example, 10 per second
            // at a 0.02 step costs 0.2. Nothing is taken if ep is short.
            float epValue = value * Time.fixedDeltaTime;
            if (this.costEP(epValue))
                return true;
            
            return false;
        }

        /// <summary>
        /// Costs EP by AttackData(_costEP).
        /// </summary>
        /// <returns><c>true</c>, if EP was spend, <c>false</c> otherwise.</returns>
        /// <param name="myAtkInfo">My atk info.</param>
        public bool costEP(AttackData myAtkInfo)
        {
            // An attack with no positive cost always succeeds without touching ep.
            if (myAtkInfo.costEP <= 0) return true; //return true if atkInfo.costEP is 0.
            if (this.costEP(myAtkInfo.costEP))
                return true;

            return false;
        }

        /// <summary>
        /// Costs EP by value.
        /// </summary>
        /// <returns><c>true</c>, if EP was spend, <c>false</c> otherwise.</returns>
        /// <param name="value">Value.</param>
        public bool costEP(float value)
        {
            // All or nothing: ep is reduced only when it covers the whole value. With the default
            // ep of -1, any positive cost fails.
            if (this.ep >= value)
            {
                this.ep -= value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Costs EP by value force.
        /// </summary>
        /// <param name="value">Value.</param>
        public void costEPForce(float value)
        {
            // Takes the cost even when ep is short, flooring ep at zero.
            this.ep -= value;
            if (this.ep < 0)
            {
                this.ep = 0;
            }
        }

        /// <summary>
        /// Recovery EP (move=false).
        /// </summary>
        /// <param name="isMoving">If set to <c>true</c> is moving.</param>
        public void recoveryEP(bool isMoving = false)
        {
            // Characters left at the default maxEp of -1 never regenerate EP. Otherwise the moving
            // or standing rate is applied per fixed step and capped at maxEp.
            if (this.maxEp > -1f)
            {
                if (isMoving)
                    this.ep += this.epRecoveryMove * Time.fixedDeltaTime;
                else
                    this.ep += this.epRecovery * Time.fixedDeltaTime;
                if (this.ep > this.maxEp)
                    this.ep = this.maxEp;
            }
        }

        /// <summary>
        /// Restores the HP.
        /// </summary>
        /// <param name="value">Value.</param>
        public void restoreHP(float value)
        {
            this.hp += value;
            if (this.hp > this.maxHp)
                this.hp = this.maxHp;
        }

        /// <summary>
        /// Restores the SP.
        /// </summary>
        /// <param name="value">Value.</param>
        public void restoreSP(float value)
        {
            this.sp += value;
            if (this.sp > this.maxSp)
                this.sp = this.maxSp;
        }

        /// <summary>
        /// The item's hp and sp are fractions of the maximums, while lp and exp are flat amounts;
        /// for example, item hp 0.5 with maxHp 200 restores 100. hp, sp and lp are capped, expGain
        /// is not, and the result is always true.
        /// </summary>
        public bool getRecoveryItem(CharacterData item)
        {

            this.hp += this.maxHp * item.hp;
            this.sp += this.maxSp * item.sp;
            this.lp += item.lp;
            this.expGain += item.exp;
            if (this.hp > this.maxHp)
                this.hp = this.maxHp;
            if (this.sp > this.maxSp)
                this.sp = this.maxSp;
            if (this.lp > this.maxLp)
                this.lp = this.maxLp;
            return true;
        }

		/// <summary>
		/// Selects the item. (selectedItem value = 0)
		/// </summary>
		/// <returns>The item.</returns>
		public int selectItem()
		{
			// Selects the first slot that has stock, or slot 0 when none has any.
			this.inventory.selectedItem = findInStockItem();
			return this.inventory.selectedItem;
		}

		/// <summary>
		/// Selects the item.
		/// </summary>
		/// <returns>Selected item's index value.</returns>
		/// <param name="index">Index.</param>
		public int selectItem(int index)
		{
			// An empty list returns 0 without changing the selection. An index past the end wraps
			// to 0, and an empty slot moves the selection to the first slot with stock.
			if (this.inventory.itemsList.Count == 0)
				return 0;
			if (index >= this.inventory.itemsList.Count) 
			{
				index = 0;
			}
			if (this.inventory.itemsList[index].qty <= 0) 
			{
				index = findInStockItem();
			}
			this.inventory.selectedItem = index;
			return index;
		}

		/// <summary>
		/// Returns 0 both for an empty list and when no slot has stock, so a 0 result does not
		/// prove slot 0 holds anything.
		/// </summary>
		public int findInStockItem() 
		{
			if (this.inventory.itemsList.Count == 0)
				return 0;

			for (int i = 0; i < this.inventory.itemsList.Count; i++) 
			{
				if (this.inventory.itemsList[i].qty > 0)
					return i;
			}
			return 0;
		}

		/// <summary>
		/// Check itemName in this.itemsList is full.
		/// </summary>
		/// <returns><c>true</c>, if item is full <c>false</c> otherwise.</returns>
		/// <param name="itemName">Item name.</param>
		public bool checkItemIsFull(string itemName)
		{
			ItemInfo itemInfo = null;
			if (this.inventory.itemsList != null) 
			{
				itemInfo = this.inventory.itemsList.Find(item => item.name == itemName);
			}

			if (itemInfo != null) {
				// An item that is not in the list is never reported full.
				return itemInfo.qty >= itemInfo.maxQty;
			}
			return false;
		}

		/// <summary>
		/// Check itemsList is full or exists or hasEmptySpace.
		/// </summary>
		/// <returns><c>true</c>, if inventory is full <c>false</c> otherwise.</returns>
		/// <param name="itemName">Item name.</param>
		public bool checkInventoryIsFull(string itemName)
		{
			ItemInfo itemInfo = null;
			if (this.inventory.itemsList != null) 
			{
				itemInfo = this.inventory.itemsList.Find(item => item.name == itemName);
			}
			// A held item decides by its own stack. Otherwise the inventory is full only when it
			// has reached maxSpace and no slot has a quantity of zero or less, since getItem can
			// reuse such slots.
			if (itemInfo != null)
				return itemInfo.qty >= itemInfo.maxQty;
            
			if (this.inventory.itemsList.Count >= this.inventory.maxSpace) {
				for (int i = 0; i < this.inventory.itemsList.Count; i++) {
					if (this.inventory.itemsList[i].qty <= 0)
                        return false; //has empty space
				}
			} else {
				return false;
            }

			return true;
		}

		public bool checkInventoryIsEmpty() 
		{
			if (this.inventory.itemsList.Count == 0)
				return true;

			foreach (ItemInfo item in this.inventory.itemsList) 
			{
				if (item.qty > 0)
					return false;
			}
			return true;
		}

		public ItemInfo replaceInventoryItem(ItemInfo baseInfo)
		{
			// Puts baseInfo in the selected slot and hands back the item it replaced; the list
			// size does not change.
			ItemInfo selectedInfo = this.inventory.itemsList[this.inventory.selectedItem];			
			this.inventory.itemsList[this.inventory.selectedItem] = baseInfo;
			return selectedInfo;
		}

		public bool getItem(ItemInfo baseInfo) 
		{
			ItemInfo itemInfo = null;
			if (this.inventory.itemsList != null) 
			{
				itemInfo = this.inventory.itemsList.Find(item => item.name == baseInfo.name);
			}

			if (itemInfo != null) 
			{
				// For an existing stack, the add is refused when it is already at the incoming
				// maxQty. Otherwise its attackData and maxQty are taken from baseInfo and the
				// quantity is added, so 2 held plus 3 with maxQty 4 gives 4.
				if (itemInfo.qty >= baseInfo.maxQty) 
				{ return false; }

				itemInfo.attackData = baseInfo.attackData;
				itemInfo.maxQty = baseInfo.maxQty;

				itemInfo.qty += baseInfo.qty;
				if (itemInfo.qty > itemInfo.maxQty)
					itemInfo.qty = itemInfo.maxQty;
				
				// If the selected slot is empty, the selection moves to the stack just refilled.
				if (this.inventory.itemsList[this.inventory.selectedItem].qty <= 0)
					this.inventory.selectedItem = this.inventory.itemsList.IndexOf(itemInfo);

				return true;                
			}
			else 
			{
				// A new item is appended while the list is below maxSpace; otherwise it is written
				// over the first slot with no stock. The baseInfo object itself is stored, not a
				// copy.
				if (this.inventory.itemsList.Count < this.inventory.maxSpace) {
					this.inventory.itemsList.Add(baseInfo);
					return true;
				}
				else 
				{                    
					for (int i = 0; i < this.inventory.itemsList.Count; i++)
					{
						if (this.inventory.itemsList[i].qty <= 0) {
							this.inventory.itemsList[i] = baseInfo;
							return true;
						}
					}
				}
			}

			return false;
		}

		public void useItem(int selectedItem)
		{
            if (this.inventory.itemsList != null) { 
				// Removes one from the given slot; when that slot runs out, the selection returns
				// to slot 0.
				this.inventory.itemsList[selectedItem].qty--;
			}
            if (this.inventory.itemsList[selectedItem].qty <= 0) {
                this.inventory.selectedItem = 0; //if no item left. set to default one;
            }            
		}

		public void dropItem(int index)
		{
			dropItem (this.inventory.itemsList [index]);
		}

		public void dropItem(ItemInfo item)
		{
			// Removing shifts later items down one index, so the selection is reset to 0 only when
			// it now points past the end.
			this.inventory.itemsList.Remove (item);
			if (this.inventory.selectedItem >= this.inventory.itemsList.Count)
				this.inventory.selectedItem = 0;
		}

        public bool isTarget(string tagName)
        {
            // Uses an exact, case-sensitive match against targetTags; a null array means there are
            // no targets.
            if (this.targetTags != null)
            {
                foreach (string tag in this.targetTags)
                {
                    if (tag == tagName)
                        return true;
                }
            }
            return false;
        }

        public bool isAlly(string tagName)
        {
            // Uses the same exact match against alliesTags; a null array means there are no
            // allies.
            if (this.alliesTags != null)
            {
                foreach (string tag in this.alliesTags)
                {
                    if (tag == tagName)
                        return true;
                }
            }
            return false;
        }
        #endregion
    }
}
