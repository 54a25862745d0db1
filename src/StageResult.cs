/*
 * Loads the cached stage results when the result screen starts and logs the total kills and
 * experience gained. It also offers the same clear-or-fail label toggle as the end menu.
 */
using UnityEngine;
using StageControl;

public class StageResult : MonoBehaviour {

    public GameObject expBar;
    public GameObject lblClear;
    public GameObject lblFail;
    public cacheData cache;

    private void Start()
    {
        cache = new cacheData();
        // The new instance only serves to call the generic Load, and the field is replaced by the
        // loaded object.
        cache = cache.Load<cacheData>();
        Debug.Log("Total Kill: " + cache.totalKill + "\n" + "Total Exp: " + cache.expGain);
    }

    void OnEnable()
    {
    }

    public void showClearMenu()
    {
        lblClear.SetActive(true);
        lblFail.SetActive(false);
    }

    public void showFailMenu()
    {
        lblClear.SetActive(false);
        lblFail.SetActive(true);
    }
}
