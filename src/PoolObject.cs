/*
 * Pooled object base: its Destroy only deactivates, enabling reuse.
 */
using UnityEngine;

public class PoolObject : MonoBehaviour {

    public virtual void OnObjectReuse()
    {

    }

    protected void Destroy()
    {
        gameObject.SetActive(false);
    }
}
