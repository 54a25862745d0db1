/*
 * Animates a UISlider experience bar through a list of expPoint segments, each with a level's
 * start and end values and the from/to amounts to fill between. startLerp runs lerpExpList, which
 * plays the segments strictly in order and waits on the previous segment's isLerping flag. Each
 * segment maps from and to onto the slider's 0..1 range and tweens over lerpTime seconds while
 * updating displayExp. It then raises the static FillEnd with the index and whether the bar
 * filled. allFillEnd turns true two seconds after the last segment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExpBar : MonoBehaviour {

  public delegate void fillEnd(int idx, bool levelUp);
  /// <summary>
  /// Static, so subscribers receive completions from every ExpBar instance.
  /// </summary>
  public static event fillEnd FillEnd;

  public int expValue = 0;
  public List<expPoint> lerpPoint = new List<expPoint>();
  public bool allFillEnd = false;
  public float lerpTime = 1.5f;
  public string displayExp = string.Empty;

  [System.Serializable]
  public class expPoint
  {
    /// <summary>
    /// Backing fields are float but the properties are int, so setters widen and getters truncate.
    /// </summary>
    private float _lerpStartPoint;
    private float _lerpEndPoint;
    private float _lerpFromPoint;
    private float _lerpToPoint;

    public bool isLerping = false;

    public expPoint(int start, int end, int from, int to)
    {
      lerpStartPoint = start;
      lerpEndPoint = end;
      lerpFromPoint = from;
      lerpToPoint = to;
    }

    public int lerpStartPoint
    {
      get
      {
        return (int)_lerpStartPoint;
      }
      set
      {
        _lerpStartPoint = value;
      }
    }
    public int lerpEndPoint
    {
      get
      {
        return (int)_lerpEndPoint;
      }
      set
      {
        _lerpEndPoint = value;
      }
    }
    public int lerpFromPoint
    {
      get
      {
        return (int)_lerpFromPoint;
      }
      set
      {
        _lerpFromPoint = value;
      }
    }
    public int lerpToPoint
    {
      get
      {
        return (int)_lerpToPoint;
      }
      set
      {
        _lerpToPoint = value;
      }
    }
  }

  // Use this for initialization
  void Start()
  {

  }
  // Update is called once per frame
  void Update()
  {

  }

  public void startLerp()
  {
    StartCoroutine(lerpExpList());
  }

  IEnumerator lerpExpList()
  {
    bool lerpingList = true;

    while (lerpingList)
    {
      for (int i = 0; i < lerpPoint.Count; i++)
      {
        if (i > 0)
        {
          yield return StartCoroutine(waitLerpEnd(lerpPoint[i - 1]));
          yield return StartCoroutine(lerpExp(i));
        }
        else
        {
          yield return StartCoroutine(lerpExp(i));
        }
      }
      lerpingList = false;
    }
    yield return new WaitForSeconds(2.0f);
    // Set after all segments plus a two second pause; an empty list reaches here after only the
    // pause.
    allFillEnd = true;
  }

  IEnumerator waitLerpEnd(expPoint item)
  {
    while (item.isLerping)
    {
      yield return null;
    }
  }

  IEnumerator lerpExp(int idx)
  {
    // Example: start 100, end 200, from 150, to 180 gives slider values 0.5 and 0.8.
    var from = (float)(lerpPoint[idx].lerpFromPoint - lerpPoint[idx].lerpStartPoint)
    / (float)(lerpPoint[idx].lerpEndPoint - lerpPoint[idx].lerpStartPoint);
    var to = (float)(lerpPoint[idx].lerpToPoint - lerpPoint[idx].lerpStartPoint)
        / (float)(lerpPoint[idx].lerpEndPoint - lerpPoint[idx].lerpStartPoint);

    float time = 0;
    lerpPoint[idx].isLerping = true;

    // time is a normalized 0..1 value that grows by deltaTime/lerpTime, so the loop ends once it
    // reaches 1.
    while (time < 1f)
    {
      GetComponent<UISlider>().value = Mathf.Lerp(from, to, time);
      // time advances before displayExp is computed, so the number runs one frame ahead of the
      // slider and reaches the to value on the last pass.
      time += Time.deltaTime / lerpTime;
      displayExp = Mathf.Round(Mathf.Lerp((float)lerpPoint[idx].lerpFromPoint, (float)lerpPoint[idx].lerpToPoint, time)).ToString();
      yield return null;
    }
    // The loop stops while time is below 1, so the slider is snapped to the exact target.
    GetComponent<UISlider>().value = to;

    bool levelUp = false;
    // A level-up means the to value reached the end, e.g. to 200 in a 100..200 range gives exactly
    // 1.
    if (GetComponent<UISlider>().value >= 1f)
    {
      levelUp = true;
      GetComponent<UIPlaySound>().Play();
    }

    lerpPoint[idx].isLerping = false;

    if (FillEnd != null)
    {
      FillEnd(idx, levelUp);
    }

    Debug.Log("Fill end.");
  }
}
