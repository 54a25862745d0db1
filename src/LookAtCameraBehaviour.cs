using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Camera.main can be null; the rotation is left unchanged for that frame.
        if (Camera.main == null) return;
        // The own y replaces the camera's y, so the object only turns around its vertical axis and
        // never tilts.
        transform.LookAt(new Vector3( Camera.main.transform.position.x, transform.position.y, Camera.main.transform.position.z));
    }
}
