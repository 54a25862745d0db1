/*
 * Keeps this object's UIPanel and UIWidget sized to the view size of the target panel. On every
 * OnGUI pass the panel is resized and parentGrid is repositioned. The widget is resized only when
 * its own onChange fires. Start must run first to cache both components and hook that handler.
 */
using UnityEngine;

public class UIAutoResize : MonoBehaviour
{
    UIWidget _widget;
    UIPanel _panel;
    public UIGrid parentGrid;
    public UIPanel target;

    void Start()
    {
        _panel = GetComponent<UIPanel>();
        _widget = GetComponent<UIWidget>();
        if (_widget != null)
        {
            _widget.onChange += widgetOnChange;
        }
    }

    void OnGUI()
    {
        if (target != null)
        {
            if (_panel != null)
            {
                // The panel's world position is passed for x and y, so only the width and height
                // follow target.
                _panel.SetRect(_panel.transform.position.x,
                _panel.transform.position.y,
                target.GetViewSize().x, target.GetViewSize().y);
            }
            if (parentGrid != null)
            {
                parentGrid.Reposition();
            }
        }
    }

    public void widgetOnChange()
    {
        Debug.Log("widget can get on change.");
        if (_widget != null && target != null)
        {
            _widget.SetRect(_widget.transform.position.x, _widget.transform.position.y,
                target.GetViewSize().x, target.GetViewSize().y);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
