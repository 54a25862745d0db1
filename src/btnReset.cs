/*
 * Resets the object named "Dwarf" to full hp and sp, clears hasDied and makes it get up.
 */
using UnityEngine;

public class btnReset : MonoBehaviour {

    public void ResetPlayerOnClick()
    {
        player pl = GameObject.Find("Dwarf").GetComponent<player>();

        pl.characterData.hp = pl.characterData.maxHp;
        pl.characterData.sp = pl.characterData.maxSp;
        pl.hasDied = false;
        pl.getUp();
       
    }
}
