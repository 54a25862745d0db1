/*
 * Bundles the current stage choice, selected characters, player statuses and positions, camera
 * position, checkpoint data and progress counters into one serializable object. The
 * dataFileHandler base class handles storage. The constructor switches the base class to text mode
 * and points its open file name at cacheFileName. CreateCacheData resets the player count to 3 and
 * writes the object out under that name.
 */
using UnityEngine;
using System;
using FileHandler;
using CharController;

namespace StageControl
{
    [Serializable]
    public class cacheData : FileHandler.dataFileHandler
    {
        [SerializeField]
        public string cacheFileName = "cache";

        public string selectedStage = String.Empty;
        public string stageDataFile = String.Empty;

        public string selectedCharacter;
        public string selectedCharacter2;
        public string selectedCharacter3;
        public string selectedCharacterClassName;
        public int maxPlayer = 3;
        public int selectedRoute;

        public int stageLevel;
        public int expGain;
        public int totalKill;
        public float currentStartTime;
        public float currentGameTime;
        public float gameSpeed = 1f;
        public bool useLightProbe;
        public bool changeMusic = true;
        public bool stageIsClear = false;
        public bool keepPlayerStatus = false;
        public bool isCheckPoint = false;
        public bool isNewGame = false;
        public CharacterControl playerStatus;
        public CharacterControl player2Status;
        public CharacterControl player3Status;
        public Vector3 p1Position;
        public Vector3 p2Position;
        public Vector3 p3Position;
        public Vector3 camPosition;
        public string leftEdgeName;
        public string rightEdgeName;
        public StageSection checkpointSection;

        /* Gameの本当の難易度 */
        public GameLevel gameLevel;

        /// <summary>
        /// Runs on every construction, so cacheFileName is always "cache" here even if a serialized
        /// value differed.
        /// </summary>
        public cacheData()
        {
            cacheFileName = "cache";
            saveFileMode = SaveFileMode.text;
            OpenFileName = cacheFileName;
        }
    
        public void CreateCacheData()
        {
            // Only maxPlayer is reset before saving; every other field is written with whatever
            // value it currently holds.
            maxPlayer = 3;

            // OpenFileName is re-synced first, because cacheFileName is public and may have
            // changed since construction.
            OpenFileName = cacheFileName;
            Save(cacheFileName, false);
        }
    }
}
