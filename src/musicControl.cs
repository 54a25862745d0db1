/*
 * Keeps a single music player alive across scene loads. The first instance stores itself in the
 * static control, survives scene loading and starts its AudioSource, and any later copy destroys
 * its own GameObject.
 */
using UnityEngine;

public class musicControl : MonoBehaviour
{
    //静态实例
    public static musicControl control;

    // Use this for initialization
    void Awake()
    {
        if (control == null)
        {
            //场景切换的时候默认不会将当前所有游戏对象删除,使用该方法可以让control不被删除
            DontDestroyOnLoad(gameObject);
            control = this;
            gameObject.GetComponent<AudioSource>().Play();
            Debug.Log("music control created.");
        }
        else if (control != this)
        {
            Destroy(gameObject);
            Debug.Log("music control destroyed.");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
