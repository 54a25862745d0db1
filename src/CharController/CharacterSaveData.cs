/*
 * Plain serializable record of a character's level, three special-attack levels, experience, and
 * current hp, sp, spRecovery and antiKnockdown.
 */
using UnityEngine;
using System;
using Newtonsoft.Json;

namespace CharController
{
    [Serializable]
    public class CharacterSaveData
    {
        public int level;
        public int sp1Lv;
        public int sp2Lv;
        public int sp3Lv;
        public int exp;
        public float hp;
        public float sp;
        public float spRecovery;
        public float antiKnockdown;
    }
}
