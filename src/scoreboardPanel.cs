/*
 * Shows one character's name, KO count, HP percentage and best combo on labels found among the
 * panel's children. assignInfo stores the data, looks up any label holders not yet found, then
 * fills them in. The KO, HP and combo text goes to a child named value under each holder, while
 * the name goes straight onto its own label.
 */
using UnityEngine;
using CharController;

public class scoreboardPanel : MonoBehaviour {

  public CharacterControl characterData;
  public GameObject Name;
  public GameObject KOs;
  public GameObject HP;
  public GameObject MaxCombo;

	void Start ()
  {
    KOs = this.transform.Find("lblKOs").gameObject;
    HP = this.transform.Find("lblHP").gameObject;
    MaxCombo = this.transform.Find("lblMaxCombo").gameObject;
    Name = this.transform.Find("lblName").gameObject;
	}

  public void init()
  {
    // Each lookup is skipped once done, so assignInfo also works when it runs before Start.
    if(!KOs)
      KOs = this.transform.Find("lblKOs").gameObject;
    if(!HP)
      HP = this.transform.Find("lblHP").gameObject;
    if(!MaxCombo)
      MaxCombo = this.transform.Find("lblMaxCombo").gameObject;
    if(!Name)
      Name = this.transform.Find("lblName").gameObject;
  }

  public void assignInfo(CharacterControl data)
  {
    this.characterData = data;

    init();

    refreshInfo();
  }

  public void refreshInfo()
  {
    // The HP ratio is scaled to a percentage, and the int cast drops the fraction.
    int tmpHP = (int)((characterData.hp / characterData.maxHp) * 100f);

    Name.GetComponent<UILabel>().text = characterData.name;
    GetValueObj(KOs).GetComponent<UILabel>().text = characterData.koCount.ToString();
    GetValueObj(HP).GetComponent<UILabel>().text = tmpHP.ToString();
    GetValueObj(MaxCombo).GetComponent<UILabel>().text = characterData.maxHitCombos.ToString();   
  }

  public static Transform GetValueObj(GameObject Control)
  {
    return Control.transform.Find("value");
  }
}
