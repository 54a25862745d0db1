/*
 * Drives a bar slider plus a trailing dmg slider. OnGUI sets the main slider to point/maxPoint on
 * every call, and on repaint events the dmg slider holds for dmgShowTime seconds after a reset and
 * then eases toward the main value. valueChange subtracts 10 points and restarts the hold.
 */
using UnityEngine;

public class energyBarInfo : MonoBehaviour {

  public GameObject targetHP;
  public float point = 120;
  public float maxPoint = 120;
  public float dmgShowTime = 3.5f;
  UISlider hpSlider;
  UISlider _dmgSprite;
  UISprite _hpSprite;
  float _dmgTimer;


  void Start()
  {
    hpSlider = targetHP.GetComponent<UISlider>();
    // targetHP must have children named dmg and Foreground, or these lookups fail.
    _dmgSprite = targetHP.transform.Find("dmg").GetComponent<UISlider>();
    _hpSprite = targetHP.transform.Find("Foreground").GetComponent<UISprite>();
  }
  void Update()
  { }
  void OnEnable()
  {
    // OnEnable runs before Start on first activation, so the dmg slider is looked up here if still
    // unset.
    if (_dmgSprite != null)
    {
      _dmgSprite.value = 1;
    }
    else
    {
      _dmgSprite = targetHP.transform.Find("dmg").GetComponent<UISlider>();
      if (_dmgSprite != null)
        _dmgSprite.value = 1;
    }

    resetDmgTimer();
  }

  void OnGUI()
  {
    hpSlider.GetComponent<UISlider>().value = point / maxPoint;
    if (_dmgSprite != null && Event.current.type == EventType.Repaint)
    {
      if (_dmgTimer > 0)
        _dmgTimer -= Time.deltaTime;
      else if (_dmgSprite.value != hpSlider.value)
      {
        // Each repaint closes the fraction deltaTime*5 of the gap, about 8% per frame at 60 fps.
        _dmgSprite.value = Mathf.Lerp(_dmgSprite.value, hpSlider.value, Time.deltaTime * 5);
      }
    }
  }

  public void resetDmgTimer()
  {
    _dmgTimer = dmgShowTime;
  }

  public void valueChange()
  {
    point -= 10f;
    _dmgTimer = dmgShowTime;
  }




}
