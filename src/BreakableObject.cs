using UnityEngine;

/// <summary>
/// A scene object that breaks once: triggerBreak raises onBreak with this object, then the object
/// leaves the scene.
/// </summary>
public class BreakableObject : MonoBehaviour
{
    public delegate void breakEvent(GameObject obj);

    public event breakEvent onBreak;

    private bool _broken;

    public void triggerBreak()
    {
        if (_broken)
        {
            return;
        }
        _broken = true;
        if (onBreak != null)
        {
            onBreak(gameObject);
        }
        gameObject.SetActive(false);
    }
}
