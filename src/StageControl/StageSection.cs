/*
 * Defines one stage section, the unit a stage is split into, with its music change, edge names,
 * trigger name, spawn list and target names, plus small queries over its spawns. A section can be
 * found by name. stageTriggerReporter sits on a trigger collider in the scene. On the first entry
 * by a player it reports its own object name to the mainStageControl on its root, which can match
 * that name to a section's triggerName.
 */
using System.Collections.Generic;
using System;
using StageControl;
using TMPro;
using UnityEngine.UI;
using UnityEngine;
using CharController;

namespace StageControl
{
    [Serializable]
    public class StageSection
    {
        public string sectionName = string.Empty;
        public bool changeMusic = false;
        public bool sectionHasLoad = false;
        public bool stopAlliesSpawn = false;
        public float loopDelay = 0;
        public int changeMusicId = 0;
        public bool isAlliesSection = false;
        public bool loopSpawnWithTargetHP = false;
        public string sectionLeftEdgeName = string.Empty;
        public string sectionRightEdgeName = string.Empty;
        public string sectionLeftEdgeNameClear = string.Empty;
        public string sectionRightEdgeNameClear = string.Empty;
        public string triggerName = string.Empty;
        public string callWaveName = string.Empty;
        public bool isMusicLoop = true;
        public SectionType sectionType = SectionType.Trigger;
        public SectionType nextSectionType = SectionType.Trigger;
        public List<spawnData> spawnDatas = new List<spawnData>();
        public List<string> targets = new List<string>();
        
        /// <summary>
        /// The parameterless constructor makes a Wave section, while the named constructors leave
        /// the field default of Trigger unless a type is passed.
        /// </summary>
        public StageSection()
        {
            this.sectionName    = string.Empty;
            this.sectionType    = SectionType.Wave;
            this.spawnDatas     = new List<spawnData>();
            this.targets        = new List<string>();
        }

        public StageSection(string name)
        {
            this.sectionName = name;
        }

        public StageSection(string name, SectionType type)
        {
            this.sectionName = name;
            this.sectionType = type;
        }

        /// <summary>
        /// Returns the first spawn entry with the given enemyName, or the list's default value when
        /// none matches.
        /// </summary>
        public spawnData getSpawnData(string name)
        {
            var data = this.spawnDatas.Find(n => n.enemyName == name);
            return data;
        }

        /// <summary>
        /// Reads the enemyName of the first spawn flagged isTarget, so a section must contain at
        /// least one target entry before this is called.
        /// </summary>
        public string getTargetName()
        {
            var data = this.spawnDatas.Find(n => n.isTarget == true);
            return data.enemyName;
        }

        /// <summary>
        /// Adds up count across all spawn entries, looping and one-shot alike; entries with count 3
        /// and 2 give 5.
        /// </summary>
        public int totalSpawnCounts()
        {
            int c = 0;
            foreach (var d in spawnDatas)
            {
                c += d.count;
            }
            return c;
        }

        public List<spawnData> getLoopSpawnDatas()
        {
            List<spawnData> l = new List<spawnData>();
            foreach (var d in spawnDatas)
            {
                if (d.isLoop)
                {
                    l.Add(d);
                }
            }
            return l;
        }

        private void Start()
        {
        }
    }
    /// <summary>
    /// Reports a player's first entry into this trigger to the stage controller on the same root
    /// object.
    /// </summary>
    public class stageTriggerReporter : MonoBehaviour
    {
        public bool hasEnter = false;
        // Use this for initialization
        void Start()
        {

        }

        /// <summary>
        /// Only a collider whose root object is tagged "player" and carries a player component
        /// counts. The report sends this trigger's own object name.
        /// </summary>
        void OnTriggerEnter(Collider collider)
        {
            if (collider.transform.root.tag == "player")
            {
                // hasEnter is set only after a successful report, so an entry that fails the
                // player-component check can still fire later, but no trigger fires twice.
                if (!hasEnter)
                {
                    player p = collider.transform.root.gameObject.GetComponent<player>();
                    if(p != null)
                    {
                        transform.root.gameObject.GetComponent<mainStageControl>().triggerEnter(this.transform.name);
                        hasEnter = true;
                    }
                }
            }
        }
    }
}
