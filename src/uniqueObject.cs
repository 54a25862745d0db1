/*
 * Keeps one copy of this object alive across scene loads: the first to wake persists, and later
 * copies destroy themselves at once.
 */
using UnityEngine;

public class uniqueObject : MonoBehaviour
{
    public static uniqueObject instance;

    void Awake()
    {
        if (instance)
        {
            Debug.Log("Found the same GameObject " + gameObject.name + " in the scene. Destory.");
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }
}
