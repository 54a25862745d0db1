/*
 * Turns the object to face the camera each frame by pointing its forward along the camera's back
 * direction, or its forward direction when reverseFace is set. The chosen axis, rotated by the
 * camera, serves as the up direction.
 */
using UnityEngine;

public class CameraFacing : MonoBehaviour
{
    private Camera referenceCamera;
    public bool reverseFace = false;
    public enum Axis { up, down, left, right, forward, back };
    public Axis axis = Axis.up;

    /// <summary>
    /// Up is the fall-through result, so Axis.up and any value without its own case both give
    /// Vector3.up.
    /// </summary>
    public Vector3 GetAxis(Axis refAxis)
    {
        switch (refAxis)
        {
            case Axis.down:
                return Vector3.down;
            case Axis.forward:
                return Vector3.forward;
            case Axis.back:
                return Vector3.back;
            case Axis.left:
                return Vector3.left;
            case Axis.right:
                return Vector3.right;
        }

        return Vector3.up;
    }

    void Awake()
    {
        if (!referenceCamera)
        {
            referenceCamera = Camera.main;
        }
    }

    void Update()
    {
        // Adding the rotated direction to the object's own position lets LookAt aim along that
        // direction wherever the object sits.
        Vector3 targetPos = transform.position + referenceCamera.transform.rotation * (reverseFace ? Vector3.forward : Vector3.back);
        Vector3 targetOrientation = referenceCamera.transform.rotation * GetAxis(axis);

        transform.LookAt(targetPos, targetOrientation);
    }
}
