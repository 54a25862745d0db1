/*
 * Data types for character special attacks and the commands that trigger them. SpecialAttack holds
 * one named attack's tuning (cost, cooldown, trigger distances, random offsets, flags) and a list
 * of AttackData steps, plus a lookup by name and a generic JSON deep copy. specialMoveInput
 * describes a command as an ordered list of inputSequences, each pairing a key with the input
 * state it needs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace CharController
{
    /// <summary>
    /// Plain position and size pair; both are Vector3.zero unless passed in.
    /// </summary>
    public class attackTrigger
    {
        public Vector3 position;
        public Vector3 size;

        public attackTrigger() {
            position = Vector3.zero;
            size = Vector3.zero;
        }

        public attackTrigger(Vector3 pos, Vector3 s) {
            position = pos;
            size = s;
        }
    }

    [System.Serializable]
    public class SpecialAttack
    {
        public int spCost;
        public float _curCoolDown;
        public SpecialAttackType type;
        public MoveType moveType;
        public bool enable;
        public bool createOnGround;
        public bool mustUseInViewPort;
        public bool castSPEffect;
        public bool ultraCancel;
        public bool activeWhenVisible;
        public bool castIfAllEnemiesDie;
        public bool useWithHPCheck;
        public float useFrequency;
        public float useBelowHP;
        public float enableFrequency;
        public Vector3 position;
        public Vector3 size;
        public string name = string.Empty;
        /// <summary>
        /// Field initializers run before every constructor, so an attack made with only a name and
        /// cost still gets a 5-second cooldown, a 7.5 to 12.5 trigger range and an empty
        /// attackDatas list.
        /// </summary>
        public float coolDownTime = 5f;
        public float minTriggerDistance = 7.5f;
        public float maxTriggerDistance = 12.5f;
        public float randomOffsetX = 1.5f;
        public float randomOffsetZ = 1.5f;
        public List<AttackData> attackDatas = new List<AttackData>();

        public SpecialAttack() {
        }

        public SpecialAttack(string spname) {
            name = spname;
            spCost = 0;
        }

        public SpecialAttack(string spname, int cost) {
            name = spname;
            spCost = cost;
        }

        /// <summary>
        /// Linear scan by exact, case-sensitive name. It returns the first match, so an entry that
        /// repeats an earlier name is never returned, and it returns null when the list is empty or
        /// nothing matches.
        /// </summary>
        public AttackData FindAttackData(string targetName) {
            if (attackDatas.Count == 0) {
                return null;
            }
            for (int i = 0; i < attackDatas.Count; i++) {
                if (attackDatas[i].name == targetName) {
                    return attackDatas[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Deep copy made by serializing to JSON and deserializing again, so the result shares no
        /// lists with the source. The IsSerializable check looks only at whether T is marked
        /// serializable and throws before any copying. ObjectCreationHandling.Replace makes the
        /// deserializer build new collections instead of reusing and appending to those the field
        /// initializers create.
        /// </summary>
        public static T Clone<T>(T source) {
            if (!typeof(T).IsSerializable) {
                throw new ArgumentException("The class type is not serializable", "source");
            }
            JsonSerializerSettings settings = new JsonSerializerSettings() { ObjectCreationHandling = ObjectCreationHandling.Replace };
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source), settings);
        }
    }

    [System.Serializable]
    public class specialMoveInput
    {
        public string displayName;
        public string spName;
        public int faultAcceptRate;
        /// <summary>
        /// 0.2 is kept only by the parameterless constructor; every other constructor sets
        /// acceptTime, to 0.3 when no time is passed.
        /// </summary>
        public float acceptTime = 0.2f;
        public List<inputSequences> command = new List<inputSequences>();

        public specialMoveInput() {
        }

        public specialMoveInput(string disName, string cmdName) {
            displayName = disName;
            spName = cmdName;
            acceptTime = 0.3f;
            faultAcceptRate = 0;
            command = new List<inputSequences>();
        }

        public specialMoveInput(string disName, string cmdName, float t) {
            displayName = disName;
            spName = cmdName;
            acceptTime = t;
            faultAcceptRate = 0;
            command = new List<inputSequences>();
        }

        /// <summary>
        /// Each key becomes one step that requires keyDown, in array order; for example, three keys
        /// give a three-step command.
        /// </summary>
        public specialMoveInput(string disName, string cmdName, inputKey[] inputs) {
            displayName = disName;
            spName = cmdName;
            acceptTime = 0.3f;
            faultAcceptRate = 0;
            command = new List<inputSequences>();
            for (int i = 0; i < inputs.Length; i++) {
                command.Add(new inputSequences(inputs[i]));
            }
        }

        public specialMoveInput(string disName, string cmdName, float t, inputKey[] inputs) {
            displayName = disName;
            spName = cmdName;
            acceptTime = t;
            faultAcceptRate = 0;
            command = new List<inputSequences>();
            for (int i = 0; i < inputs.Length; i++) {
                command.Add(new inputSequences(inputs[i]));
            }
        }

        public specialMoveInput(string disName, string cmdName, float t, int faultRate, inputKey[] inputs) {
            displayName = disName;
            spName = cmdName;
            acceptTime = t;
            faultAcceptRate = faultRate;
            command = new List<inputSequences>();
            for (int i = 0; i < inputs.Length; i++) {
                command.Add(new inputSequences(inputs[i]));
            }
        }
    }

    /// <summary>
    /// One command step: the one-argument constructor requires keyDown, and the parameterless one
    /// leaves requireStat at the enum's default value.
    /// </summary>
    [System.Serializable]
    public class inputSequences
    {
        public inputKey commandKey;
        public inputState requireStat;

        public inputSequences() {
        }

        public inputSequences(inputKey key) {
            commandKey = key;
            requireStat = inputState.keyDown;
        }

        public inputSequences(inputKey key, inputState stat) {
            commandKey = key;
            requireStat = stat;
        }
    }
}
