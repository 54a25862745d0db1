/*
 * Flashes text on a UILabel or TextMeshPro text. A coroutine started in Start loops forever. While
 * isBlinking is set, it shows textToFlash for half a second and then blankText for half a second.
 * StartBlinking turns this on now or after a delay, and Stop turns it off and blanks the text.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class blinkLabel : MonoBehaviour {
	public bool isBlinking;
	public bool waitToBlink;
	public bool useTextMeshPro;
	public int blinkCount=3;
	public UILabel flashingText;
	public TMP_Text flashingTMP;
	private int _blinkCount;
	public string blankText = string.Empty;
	public string textToFlash = "GO!";
	
	void Start()
	{
		flashingText = GetComponent<UILabel>();
		if(useTextMeshPro)
			flashingTMP = GetComponent<TMP_Text>();
		StartCoroutine(BlinkText());
	}
	
	public void StartBlinking()
	{
		isBlinking = true;
	}
	
	public void StartBlinking(float waitTime)
	{
		waitToBlink = true;
		//延遲fade
		StartCoroutine(BlinkTextAfter(waitTime));
	}
	
	public void Stop()
	{
		isBlinking = false;
		waitToBlink = false;
		if(useTextMeshPro)
			flashingTMP.text = blankText;
		else
			flashingText.text = blankText;
	}
	
	IEnumerator BlinkTextAfter(float wait)
	{
		yield return new WaitForSeconds(wait);
		// Stop clears waitToBlink, so a Stop during the delay cancels the pending start.
		if(waitToBlink)
			isBlinking = true;
	}
	IEnumerator BlinkText()
	{
		_blinkCount = 0;
		
		while(true)
		{
			if(isBlinking)
			{
				if(useTextMeshPro)
					flashingTMP.SetText(textToFlash);
				else
					flashingText.text = textToFlash;
				//暫停時間0.5s
				yield return new WaitForSeconds(.5f);
				if(useTextMeshPro)
					flashingTMP.SetText(blankText);
				else
					flashingText.text = blankText;
				//暫停時間0.5s
				yield return new WaitForSeconds(.5f);
				
				_blinkCount++;
				// The check comes after the increment, so the default blinkCount of 3 gives four
				// flashes, about four seconds, before a three-second pause.
				if(_blinkCount > blinkCount)
				{
					_blinkCount = 0;
					yield return new WaitForSeconds(3);
				}
			}
			else
			{
				yield return new WaitForSeconds(.5f);
			}
		}
	}
	
	IEnumerator StopBlinking()
	{
		yield return new WaitForSeconds(5);
		isBlinking = false;
		waitToBlink = false;
		_blinkCount = 0;
		if(useTextMeshPro)
			flashingTMP.SetText(blankText);
		else
			flashingText.text = blankText;
	}
}
