/*
 * Spawns a given number of red enemies from prefab at spPoint and sets their EnemyAI1 to chase
 * players and allies. OnClick takes the count from the click handler's argument.
 */
using CharController;
using UnityEngine;

public class btnCreateEnemy : MonoBehaviour {
    public int enemyId;
    public GameObject prefab;
    public GameObject spPoint;

    public void OnClick(int enemyCount)
    {
        createEnemy(enemyCount);
    }

    public void createEnemy(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // enemyId carries over between clicks, so names stay unique per button. The tag is
            // left as the prefab's own.
            enemyId++;
            GameObject instance = Instantiate(prefab, spPoint.transform.position, Quaternion.identity);
            instance.SetActive(true);
            instance.gameObject.name = "enemy" + enemyId;
            instance.GetComponent<Renderer>().material.SetColor("_Color", Color.red);
            CharController.EnemyAI1 instanceAI = instance.gameObject.GetComponent<CharController.EnemyAI1>();
            instanceAI.characterData.speed = 3.7f;
            instanceAI.characterData.targetTags = new string[] { "player", "allies" };
            instanceAI.avoidTag = new string[] { "sceneObject", "enemy", "boss", "obstacle", "player", "allies" };
            instanceAI.hpDmgCountTime = 5;
            instanceAI.attackDelayTime = 0.25f;
            instanceAI.attackRange = 2.3f;
            instanceAI.attackRangeY = 1;
            instanceAI.attackRangeZ = 0.2f;
            instanceAI.atkRangeOffset = 0.8f;
            instanceAI.minMoveTime = 1.5f;
            instanceAI.maxMoveTime = 4;
            instanceAI.minThinkTime = 1.5f;
            instanceAI.maxThinkTime = 2.5f;
            instanceAI.randomMoveTime = 1;
            instanceAI.sweepTestRange = 1;
        }
    }
}
