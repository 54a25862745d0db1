/*
 * Runs a simple yes/no box: Awake finds both buttons by scene path and routes their clicks to one
 * handler, getMessageBoxResult shows the box, and either click hides it again.
 */
using UnityEngine;

public class UIMessageBox : MonoBehaviour
{
    public GameObject btnYes;
    public GameObject btnNo;
    // Use this for initialization
    void Awake()
    {
        btnYes = GameObject.Find("MessageBox/btnYes");
        btnNo = GameObject.Find("MessageBox/btnNo");

        UIEventListener.Get(btnYes).onClick = btnClick;
        UIEventListener.Get(btnNo).onClick = btnClick;
    }

    public void getMessageBoxResult()
    {
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Both buttons share this handler, so the log shows which one was pressed only by its name.
    /// </summary>
    void btnClick(GameObject button)
    {
        Debug.Log(button.name + " clicked.");
        this.gameObject.SetActive(false);
    }

    void yesClick()
    {
    }

    void noClick()
    {
    }
}
