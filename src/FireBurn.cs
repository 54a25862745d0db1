/*
 * Burn buff that sets hpPerSecs, when the target has more than 1 HP, to magic damage minus MGR, or
 * to physical damage minus DEF if there is no magic damage. It floors the rate at 1 unless the
 * target is knocked down.
 */
using UnityEngine;

/// <summary>
/// Burn buff testing
/// </summary>
public class FireBurn : BuffBase  {


  public GameObject lightObj;

  // Use this for initialization
  public override void Start () {
    isIndividual = true;

    base.Start();

    if (_mainControl.characterData.hp > 1)
    {
      if (attackData.actualMagicDamage > 0)
      {
        hpPerSecs = attackData.actualMagicDamage - _mainControl.characterData.MGR;
      }
      else
      {
        hpPerSecs = attackData.actualDamage - _mainControl.characterData.DEF;
      }
    }

    if (hpPerSecs <= 1 && !_mainControl.isKnockdown)
    {
      hpPerSecs = 1;
    }

    if (lightObj != null)
    {
      // The culling mask holds only the target's layer, so the light affects that character's
      // layer alone.
      lightObj.GetComponent<Light>().cullingMask = (1 << _mainControl.gameObject.layer);
    }
	}
	
	// Update is called once per frame
	void Update () {
	}

  public override void OnBuffEnd(float destroyDelay = 0)
  {
    base.OnBuffEnd(destroyDelay);
    // Only this component is removed, after the base end handling runs.
    Destroy(GetComponent<FireBurn>());
  }
}
