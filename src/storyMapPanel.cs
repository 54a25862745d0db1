using UnityEngine;

/// <summary>
/// The story map on the ready screen. Its controls (the colliders under it) take clicks only while
/// the map is shown; toggleControl switches them each time the map opens or closes.
/// </summary>
public class storyMapPanel : MonoBehaviour
{
    public bool controlEnabled;

    void Start()
    {
        setControl(controlEnabled);
    }

    public void toggleControl()
    {
        setControl(!controlEnabled);
    }

    void setControl(bool enable)
    {
        controlEnabled = enable;
        foreach (Collider c in GetComponentsInChildren<Collider>(true))
        {
            c.enabled = enable;
        }
    }
}
