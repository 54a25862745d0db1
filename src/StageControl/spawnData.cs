/*
 * Serializable entry describing one enemy spawn: which enemy, at which named point, how many, and
 * extra conditions such as delay, looping, story-target status, a special drop and an HP
 * threshold.
 */
using UnityEngine;

namespace StageControl
{
    [System.Serializable]
    public class spawnData
    {

        public string enemyName;
        public string spawnPoint;
        public int count;
        public int spawnWithPlayersCount;
        public float spawnDelay;
        public bool isLoop;                 //繞場
        public bool isTarget;               //劇情目標（必須全數殲滅方可過關）
        public DropItem dropItem;           //特別掉落物
        public float spawnBelowHP;          //出現預先條件（敵人需在HP多少以下出現）

        /// <summary>
        /// Neutral values: empty names, zero counts, delay and HP threshold, no drop, both flags
        /// false.
        /// </summary>
        public spawnData() {
            enemyName = string.Empty;
            spawnPoint = string.Empty;
            count = 0;
            spawnWithPlayersCount = 0;
            spawnDelay = 0f;
            isLoop = false;
            isTarget = false;
            dropItem = DropItem.none;
            spawnBelowHP = 0f;
        }

        /// <summary>
        /// Sets only name, point and count; every other field gets the same neutral value as in the
        /// parameterless constructor.
        /// </summary>
        public spawnData(string enemyName, string pointName, int createCount) {
            this.enemyName = enemyName;
            this.spawnPoint = pointName;
            this.count = createCount;
            this.spawnWithPlayersCount = 0;
            this.spawnDelay = 0f;
            this.isLoop = false;
            this.isTarget = false;
            this.dropItem = DropItem.none;
            this.spawnBelowHP = 0f;
        }
    }
}
