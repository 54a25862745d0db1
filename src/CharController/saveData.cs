/*
 * Holds saved game progress: per-stage records keyed by stage name, the best combo, total KOs and
 * three route-completion flags. It is written as a text file named by saveFileName through the
 * base file handler.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CharController
{
  [System.Serializable]
  public class stageRecordInfo
  {
    [SerializeField]
    public string stageName;

    public bool isEnable;
    public bool isClear;
    public int koCount;
    public float clearTime;
    public GameLevel clearLevel;

    public stageRecordInfo() { }
  }

  [System.Serializable]
  public class saveData : FileHandler.dataFileHandler
  {
    [SerializeField]
    public int maxCombo;

    public int totalKOCount;

    public bool CompleteRouteA;
    public bool CompleteRouteB;
    public bool CompleteRouteC;
    [SerializeField]
    public Dictionary<string, stageRecordInfo> StageRecordInfo;

    /// <summary>
    /// The field initializer has already set saveFileName to the same value before this body runs.
    /// </summary>
    public saveData()
    {
      saveFileName = "save";
      saveFileMode = SaveFileMode.text;
      OpenFileName = saveFileName; ;
    }

    protected string saveFileName = "save";

    public void CreateSaveData()
    {
      OpenFileName = saveFileName;
      Save(saveFileName, false);
    }
  }
}
