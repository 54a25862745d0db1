/*
 * Spins the object each physics step by its speeds times the fixed timestep, either in world axes
 * or locally.
 */
using UnityEngine;

public class RotateGameObject : MonoBehaviour {
    public float rot_speed_x, rot_speed_y, rot_speed_z;
    public bool local = false;

// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate () {
        if (local)
        {
            // Local mode spins only about the object's own up axis at rot_speed_x; the y and z
            // speeds are not used here.
            transform.Rotate(Vector3.up, Time.fixedDeltaTime * rot_speed_x, Space.Self);
        }
        else
            transform.Rotate(Time.fixedDeltaTime * new Vector3(rot_speed_x, rot_speed_y, rot_speed_z), Space.World);

    }
}
