using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using StageControl;

/// <summary>
/// The loading screen's loader: it loads the chosen stage scene in the background while the tips
/// show; the stage replaces this scene when the load is done.
/// </summary>
public class LoadingScreenManager : MonoBehaviour
{
    /// <summary>
    /// The cache that named the stage, handed over by LoadingControl.
    /// </summary>
    public cacheData cache;

    public IEnumerator LoadAsync(string sceneName)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
        while (!operation.isDone)
        {
            yield return null;
        }
    }
}
