/*
 * A thrown object that, after castDelay, finds characters near it and gives each one a fresh copy
 * of the buffObj prefab. Start copies attackData onto the prefab's BuffBase and starts buffStart.
 * Targets are gathered once, from colliders named body within effectRadius whose root has a
 * MainControl that isTarget accepts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CharController;

public class buffItemBase : flyingAttackObject
{
    public bool canStack = false;
    public float buffLifeTime = 1f;
    public float effectRadius = 10.0f;

    public float castDelay = 0.7f;

    /// <summary>
    /// Filled once per cast; a character with several colliders named body is added once for each
    /// such collider.
    /// </summary>
    private List<MainControl> _hitTargets;

    public interface IbuffStart<T>
    {
        IEnumerator buffStart(T buffInfo);
    }

    void Start()
    {
        _hitTargets = new List<MainControl>();
        if (buffObj != null)
        {
            BuffBase _buff = buffObj.GetComponent<BuffBase>();
            _buff.attackData = attackData;

            StartCoroutine(buffStart(buffObj.GetComponent<BuffBase>()));

        }
        
    }

    Collider[] GetObjectsInRange(float radius)
    {
        Collider[] col = Physics.OverlapSphere(transform.position, radius);

        return col;
    }

    public IEnumerator buffStart(BuffBase buffInfo)
    {
        yield return new WaitForSeconds(castDelay);

        Collider[] objInRange = GetObjectsInRange(effectRadius);

        for (int i = 0; i < objInRange.Length; i++)
        {
            if (objInRange[i].name == "body")
            {
                MainControl _mainControl = objInRange[i].gameObject.transform.root.GetComponent<MainControl>();

                if (_mainControl != null && isTarget(_mainControl.tag))
                {
                    _hitTargets.Add(_mainControl);
                }
            }
        }

        foreach (MainControl _mc in _hitTargets)
        {
            if (!_mc.hasDied && buffObj != null)
            {
                // Without stacking, an existing buff with the same name is ended and destroyed
                // first. Each replacement waits 0.1 seconds, so with three already-buffed targets
                // the last new buff arrives about 0.3 seconds later.
                if (!canStack)
                {
                    // Find looks at direct children by name, and it matches because each copy is
                    // renamed to buffObj.name below, dropping Unity's clone suffix.
                    Transform buffCheck = _mc.transform.Find(buffObj.name);
                    if (buffCheck)
                    {
                        BuffBase buffCancel = buffCheck.GetComponent<BuffBase>();

                        buffCancel.OnBuffEnd(0f);

                        Destroy(buffCheck.gameObject);

                        yield return new WaitForSeconds(0.1f);
                    }

                }

                GameObject cacheObj = Instantiate(buffObj);
                BuffBase cacheBuff = cacheObj.GetComponent<BuffBase>();

                cacheObj.name = buffObj.name;
                // attackData.offsetParticle needs at least one entry; the buff sits at the
                // target's root plus that offset and moves with it as a child.
                cacheObj.transform.position = _mc.transform.root.position + attackData.offsetParticle[0];
                cacheObj.transform.SetParent(_mc.transform.root);

                cacheBuff.setMainControl(_mc);
                cacheBuff.attackData = attackData;

                cacheObj.SetActive(true);


            }

        }


    }

}
