/*
 * Forwards physics trigger events from this collider to the EnemyAI1 on the hierarchy root,
 * wrapping each in a TriggerInformation that carries the reporting object's name, the attack name
 * and the other collider. Init sets the names before contact, and Start caches the root object and
 * its EnemyAI1. Enter and exit events are passed on to the root and then set or clear inTrigger
 * and _other, but only for colliders the root accepts as hit colliders whose parent tag is a
 * target. Stay events are passed on only when the two roots carry different tags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace CharController
{
  public class TriggerInformation
  {

    public string triggerName;
    public string attackName;

    // the collider it hit
    public Collider otherObject;
    /// <summary>
    /// Holds references only; the collider is not copied.
    /// </summary>
    public TriggerInformation(string name, string atkName, Collider other)
    {
      this.triggerName = name;
      this.attackName = atkName;
      this.otherObject = other;
    }
  }

  // enemy trigger damageable hit reporter;
  public class enemyTriggerHitReporter : MonoBehaviour
  {
    // name of the trigger
    public string triggerName;
    // name of the attack
    public string attackName;
    // active percentage of attack
    public float activePercentage;
    // use percentage of attack
    public float usePercentage;
    // is any object in trigger?
    public bool inTrigger;
    public bool activeWhenVisible;

    // the object in trigger
    private Collider _other;
    // root object
    private GameObject _rootObject;

    // init
    public void Init(string tName, string aName, bool activeVisible = false)
    {
      triggerName = tName;
      attackName = aName;
      activeWhenVisible = activeVisible;
      inTrigger = false;
      // Reports read gameObject.name, not triggerName, so renaming the object here keeps both
      // equal.
      gameObject.name = tName;
    }

    // root character control
    private EnemyAI1 _rootControl;

    void Start()
    {
      // transform.root climbs to the top of the hierarchy, so the reporter can sit at any depth
      // under the enemy.
      _rootObject = gameObject.transform.root.gameObject;
      _rootControl = _rootObject.GetComponent<EnemyAI1>();
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider Other)
    {
      if (Other != null)
      {
        TriggerInformation info = new TriggerInformation(gameObject.name, attackName, Other);
        if (_rootControl != null)
        {
          _rootControl.OnTriggerEnterRange(info);
        }

        // The parent's tag is read for the target test, so colliders without a parent are still
        // reported above but never set inTrigger.
        if (_rootControl != null && Other.transform.parent != null)
        {
          // While the enemy is not visible, inTrigger stays unchanged even though the range report
          // was already sent.
          if (activeWhenVisible && !_rootControl.isVisible())
          {
            return;
          }
          if (_rootControl.checkIsHitCollider(Other) && _rootControl.isTarget(Other.transform.parent.gameObject.tag))
          {
            _other = Other;
            inTrigger = true;
          }
        }
      }
    }

    /// <summary>
    /// Unity calls this every physics step the collider stays inside, and the report is sent before
    /// the final yield.
    /// </summary>
    IEnumerator OnTriggerStay(Collider Other)
    {
      bool waitFixedUpdate = false;
      if (activeWhenVisible && !_rootControl.isVisible())
      {
        waitFixedUpdate = true;
      }
      // Matching root tags are skipped, so colliders under a root with the enemy's own tag are not
      // reported.
      if (!waitFixedUpdate && _rootObject != null && Other != null && _rootObject.tag != Other.transform.root.tag)
      {
        TriggerInformation info = new TriggerInformation(this.gameObject.name, attackName, Other);

        _rootControl.OnTriggerStayRange(info);
      }
      yield return new WaitForFixedUpdate();
    }

    void OnTriggerExit(Collider Other)
    {
      TriggerInformation info = new TriggerInformation(gameObject.name, attackName, Other);
      _rootControl.OnTriggerExitRange(info);

      if (_rootControl != null && Other.transform.parent != null)
      {
        if (activeWhenVisible && !_rootControl.isVisible())
        {
          return;
        }
        // Only accepted colliders clear the state, so an unrelated collider leaving leaves
        // inTrigger set.
        if (_rootControl.checkIsHitCollider(Other) && _rootControl.isTarget(Other.transform.parent.gameObject.tag))
        {
          _other = null;
          inTrigger = false;
        }
      }
    }
  }
}
