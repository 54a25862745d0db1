/*
 * A timed buff component that, once pointed at a character's MainControl through setMainControl,
 * adds its stat values to that character in Start and takes most of them back in OnBuffEnd. Start
 * launches BuffCountDown, which calls OnBuffEnd after lifeTime seconds. Meanwhile FixedUpdate
 * applies per-second drains and restores, runs an optional freeze timer that raises BuffTimerEnd,
 * and ends the buff early when the target has died. setMainControl has to run before Start, or no
 * stats are applied or removed.
 */
using CharController;
using System.Collections;
using UnityEngine;

public class BuffBase : MonoBehaviour
{
    public delegate void buffTimerEnd(GameObject target);
    /// <summary>
    /// Raised once with the target's GameObject after freezeTime seconds, and only when
    /// isFreezeEffect is set.
    /// </summary>
    public event buffTimerEnd BuffTimerEnd;

    public float lifeTime = 1;

    //one by one ?
    public bool isIndividual = false;
    //check is timer(freeze time) end.
    public bool isFreezeEffect = false;
    public float freezeTime = 3;
    public bool destroyEffect = true;

    //自己的特效對象
    public GameObject effect;

    //可對目標添加屬性，最終會在buffEnd取消
    public AttackData attackData;
    public float speed = 0;
    public float hp = 0;
    public float maxHP = 0;
    public float sp = 0;
    public float maxSP = 0;
    public float endure = 0;
    public int STR = 0;
    public int DEF = 0;
    public int MGD = 0;
    public int MGR = 0;
    public float hpPerSecs = 0;
    public float spPerSecs = 0;
    public float hpRestore = 0;
    public float spRestore = 0;
    public float damageReduce = 0;

    protected MainControl _mainControl;
    protected float _freezeTimer;
    protected bool _freezeTimerEnd = false;

    public virtual void Start()
    {
        StartCoroutine(BuffCountDown());

        if (_mainControl != null)
        {
            _mainControl.speed += speed;
            _mainControl.characterData.maxHp += maxHP;
            // hp is passed as damage, so a positive hp lowers the target's health. This change and
            // the sp change are one-off, and OnBuffEnd does not give them back.
            _mainControl.characterData.getDamage(hp);
            _mainControl.characterData.maxSp += maxSP;
            _mainControl.characterData.sp += sp;

            //endure current and maxAnti 都加起來，受倒時不需計算
            _mainControl.characterData.antiKnockdown = _mainControl.characterData.maxAntiKnockdown + endure;
            _mainControl.characterData.maxAntiKnockdown += endure;
            _mainControl.characterData.DEF += DEF;
            _mainControl.characterData.MGR += MGR;
            _mainControl.characterData.damageReduce += damageReduce;
            // Registers the buff on the target; OnBuffEnd undoes it with RemoveBuff.
            _mainControl.AddBuff(gameObject);
        }

        if (isFreezeEffect)
        {
            //stopMove, or freeze time.
            _freezeTimer = freezeTime;
            _freezeTimerEnd = false;
        }
    }

    void FixedUpdate()
    {
        if (_mainControl != null)
        {
            // Rates under 1 per second are ignored. Each tick takes rate times fixedDeltaTime,
            // e.g. 5 per second at a 0.02 s step is 0.1 per tick.
            if (hpPerSecs >= 1)
            {
                //this dmg : boss/enemy in stage 1 is 5. they took more dmg from this.
                const float hpLimit = 1;
                // Drains only while hp is above 1, so the drain alone leaves the target near 1,
                // though the last tick can cross below (1.05 minus 0.1 gives 0.95).
                if (_mainControl.characterData.hp > hpLimit)
                {
                    _mainControl.characterData.getDamage(hpPerSecs * Time.fixedDeltaTime);
                }

                // Death is triggered only once hp is 0 or less and the target is already down.
                if (_mainControl.characterData.hp <= 0 && _mainControl.isDown())
                {
                    _mainControl.die();
                }
            }

            if (spPerSecs >= 1)
            {
                _mainControl.characterData.sp += spPerSecs * Time.fixedDeltaTime;
                if (_mainControl.characterData.sp >= _mainControl.characterData.maxSp)
                {
                    _mainControl.characterData.sp = _mainControl.characterData.maxSp;
                }
            }

            //--------	restore
            if (hpRestore >= 1 && !_mainControl.hasDied)
            {
                _mainControl.characterData.restoreHP(hpRestore * Time.fixedDeltaTime);
            }
            if (spRestore >= 1 && !_mainControl.hasDied)
            {
                _mainControl.characterData.restoreSP(spRestore * Time.fixedDeltaTime);
            }
        }

        if (isFreezeEffect)
        {
            _freezeTimer -= Time.fixedDeltaTime;
            if (_freezeTimer <= 0)
            {
                if (!_freezeTimerEnd)
                {
                    // _freezeTimerEnd is set only when a handler is attached, so without one this
                    // check repeats every tick until something subscribes.
                    if (BuffTimerEnd != null)
                    {
                        _freezeTimerEnd = true;
                        BuffTimerEnd(_mainControl.gameObject);
                    }
                }
            }
        }

        //force kill all life when target is dead.
        if (_mainControl && _mainControl.hasDied)
        {
            // This runs every tick while the target is dead; after the first call the buff is
            // disabled or being destroyed.
            OnBuffEnd();
        }
    }

    public virtual void OnDestroy()
    {
        // The effect is cleaned up here only when a target was set. destroyEffect chooses between
        // destroying it and just hiding it.
        if (_mainControl != null && effect != null)
        {
            if (destroyEffect)
            {
                Destroy(effect);
            }
            else
            {
                effect.SetActive(false);
            }
        }
    }

    public void setMainControl(MainControl control)
    {
        if (control == null)
        {
            // Logs but still stores the null, which skips every target-dependent step in Start,
            // FixedUpdate and OnBuffEnd.
            Debug.LogError("Warning ! Cannot get buff target on BuffBase!!");
        }

        _mainControl = control;
    }

    /// <summary>
    /// Reverses Start's stat changes. Only isIndividual buffs destroy their own GameObject; the
    /// others are disabled, so their effects over time stop and a later call, from the timer or a
    /// recast, does not take the stats back twice.
    /// </summary>
    public virtual void OnBuffEnd(float destroyDelay=0)
	{
		if (!enabled)
		{
			return;
		}
		if (_mainControl != null)
		{
			_mainControl.speed -= speed;
            _mainControl.characterData.maxHp -= maxHP;
			_mainControl.characterData.maxSp -= maxSP;
			_mainControl.characterData.maxAntiKnockdown -= endure;
            // subtractAntiKnockdown lowers the current value too, matching Start, which raised it
            // together with the maximum.
            _mainControl.characterData.subtractAntiKnockdown(endure);
            _mainControl.characterData.DEF -= DEF;
            _mainControl.characterData.MGR -= MGR;
            _mainControl.characterData.damageReduce -= damageReduce;
            _mainControl.RemoveBuff(gameObject);
        }

        if (isIndividual)
        {
            // With the default delay of 0, the object goes at the end of the frame.
            Destroy(gameObject, destroyDelay);
        }
        else
        {
            enabled = false;
        }

        if (effect != null)
        {
            // Here the effect is destroyed whatever destroyEffect says; that flag only matters in
            // OnDestroy.
            Destroy(effect);
        }
    }

    public IEnumerator BuffCountDown()
    {
        // WaitForSeconds uses scaled time, so a changed Time.timeScale stretches or shortens
        // lifeTime. Disabling this component does not stop the coroutine, so it still reaches
        // OnBuffEnd, where the enabled guard returns at once.
        yield return new WaitForSeconds(lifeTime);
        OnBuffEnd();
    }

}
