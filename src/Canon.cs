/*
 * Each frame, a Space key press spawns a copy of the projectile prefab at this transform's
 * position and rotation and pushes it with an impulse along the transform's forward axis, scaled
 * by the 0 to 10 launch intensity.
 */
using UnityEngine;

public class Canon : MonoBehaviour
{
    [SerializeField]
    [Range(0,10)]
    float m_launchIntensity;
    [SerializeField]
    GameObject m_projectile;

	void Update ()
    {
	    if(Input.GetKeyDown(KeyCode.Space))
        {
            Fire();
        }
	}

    void Fire()
    {
        GameObject missile = (GameObject)Instantiate(m_projectile, transform.position, transform.rotation);
        if(missile.GetComponent<Rigidbody2D>())
            missile.GetComponent<Rigidbody2D>().AddForce(transform.forward * m_launchIntensity, ForceMode2D.Impulse);
        else if (missile.GetComponent<Rigidbody>())
            missile.GetComponent<Rigidbody>().AddForce(transform.forward * m_launchIntensity, ForceMode.Impulse);
    }
}
