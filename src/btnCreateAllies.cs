/*
 * Spawns ally characters from prefab at spPoint, colours them blue with a green health bar, and
 * sets their EnemyAI1 so they target enemies and bosses. OnClick does nothing; createAlly has to
 * be called directly.
 */
using UnityEngine;

public class btnCreateAllies : MonoBehaviour {
    public int alliesId;
    public GameObject prefab;
    public GameObject spPoint;
    public void OnClick()
    {
        
    }

    public void createAlly(int allyCount)
    {
        for (int i = 0; i < allyCount; i++)
        {
            // The counter lives on the button, so names keep counting across calls. Starting from
            // 0, createAlly(3) makes allies1 to allies3, and a count of 0 or less spawns nothing.
            alliesId++;
            GameObject instance = Instantiate(prefab, spPoint.transform.position, Quaternion.identity);
            instance.SetActive(true);
            instance.gameObject.name = "allies" + alliesId;
            instance.GetComponent<Renderer>().material.SetColor("_Color", Color.blue);

            //change health bar color to green
            UnityEngine.UI.Image hpBarSprite = instance.transform.Find("healthBar/canvasHealthBar/healthPoint").GetComponent<UnityEngine.UI.Image>();
            hpBarSprite.color = Color.green;

            CharController.EnemyAI1 instanceAI = instance.gameObject.GetComponent<CharController.EnemyAI1>();
            instanceAI.characterData.hp = 100;
            instanceAI.characterData.maxHp = 100;
            instanceAI.characterData.targetTags = new string[] { "enemy", "boss" };
            instanceAI.avoidTag = new string[] { "sceneObject", "allies", "obstacle", "player", "boss", "enemy" };
            instanceAI.hpDmgCountTime = 5;
            instanceAI.attackDelayTime = 0.21f;
            instanceAI.attackRange = 2f;
            instanceAI.attackRangeY = 1;
            instanceAI.attackRangeZ = 0.2f;
            instanceAI.atkRangeOffset = 0.8f;
            instanceAI.minMoveTime = 3;
            instanceAI.maxMoveTime = 4;
            instanceAI.minThinkTime = 0.5f;
            instanceAI.maxThinkTime = 2.5f;
            instanceAI.randomMoveTime = 1;
            instanceAI.sweepTestRange = 1;
        }
    }
}
