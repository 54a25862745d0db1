using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps ready copies of prefabs (effects, splashes) and hands them out again instead of making new
/// ones. The scene creates one at run time; instance is that one.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager instance;

    /// <summary>
    /// The copies of one prefab, handed out oldest first, and how many users asked for the pool.
    /// </summary>
    class Pool
    {
        public Queue<GameObject> objects = new Queue<GameObject>();
        public int users;
    }

    private Dictionary<int, Pool> _pools = new Dictionary<int, Pool>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Makes poolSize inactive copies of prefab. Asking again for a pool that exists only adds the
    /// copies it lacks.
    /// </summary>
    public void CreatePool(GameObject prefab, int poolSize)
    {
        Pool pool;
        if (!_pools.TryGetValue(prefab.GetInstanceID(), out pool))
        {
            pool = new Pool();
            _pools.Add(prefab.GetInstanceID(), pool);
        }
        pool.users++;
        while (pool.objects.Count < poolSize)
        {
            pool.objects.Enqueue(newObject(prefab));
        }
    }

    public GameObject ReuseObject(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        return ReuseObject(prefab, position, rotation, null);
    }

    /// <summary>
    /// Takes the oldest copy, places it (under parent when one is given) and starts it again, so
    /// its OnEnable and OnObjectReuse run. Returns null when prefab has no pool.
    /// </summary>
    public GameObject ReuseObject(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent)
    {
        Pool pool;
        if (!_pools.TryGetValue(prefab.GetInstanceID(), out pool))
        {
            return null;
        }
        GameObject obj = pool.objects.Count > 0 ? pool.objects.Dequeue() : null;
        // A copy that went down with the object it was parented to is made again.
        if (obj == null)
        {
            obj = newObject(prefab);
        }
        pool.objects.Enqueue(obj);

        obj.SetActive(false);
        obj.transform.SetParent(parent != null ? parent : transform);
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        obj.SetActive(true);
        foreach (PoolObject poolObject in obj.GetComponents<PoolObject>())
        {
            poolObject.OnObjectReuse();
        }
        return obj;
    }

    /// <summary>
    /// One user is done with the pool; the copies are destroyed when no user is left.
    /// </summary>
    public void ReleasePool(GameObject prefab)
    {
        Pool pool;
        if (!_pools.TryGetValue(prefab.GetInstanceID(), out pool) || --pool.users > 0)
        {
            return;
        }
        foreach (GameObject obj in pool.objects)
        {
            if (obj != null)
            {
                Destroy(obj);
            }
        }
        _pools.Remove(prefab.GetInstanceID());
    }

    GameObject newObject(GameObject prefab)
    {
        GameObject obj = Instantiate(prefab, transform) as GameObject;
        obj.SetActive(false);
        return obj;
    }
}
