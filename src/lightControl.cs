/*
 * Holds inspector-assigned arrays of light-switch and mesh GameObjects, and switchLightObject
 * iterates the lightSwitch array.
 */
using DG.Tweening;
using UnityEngine;

public class lightControl : MonoBehaviour
{

    public GameObject[] lightSwitch;
    public GameObject[] objMesh;

    public lightControl()
    {
    }


    public void switchLightObject()
    {
        foreach (GameObject lights in lightSwitch)
        {
        }
    }






}
