/*
 * Spawns one boss from prefab at spPoint on each click, then tags it, colours it and sets its
 * EnemyAI1 movement and combo values. It also rewrites the boss's first four attacks and then has
 * the scene controller change the music.
 */
using UnityEngine;

public class btnCreateBoss : MonoBehaviour {
    public int bossId;
    public GameObject prefab;
    public GameObject spPoint;

    public void OnClick()
    {
        createBoss();
    }
    public void createBoss()
    {
        // Names run boss1, boss2 and so on across clicks.
        bossId++;
        GameObject instance = Instantiate(prefab, spPoint.transform.position, Quaternion.identity);
        instance.SetActive(true);
        instance.gameObject.name = "boss" + bossId;
        // Allies list "boss" in targetTags, and enemies list it in avoidTag.
        instance.gameObject.tag  = "boss";
        instance.GetComponent<Renderer>().material.SetColor("_Color", Color.magenta);
        CharController.EnemyAI1 instanceAI = instance.gameObject.GetComponent<CharController.EnemyAI1>();
        instanceAI.doSweepTest = true;

        instanceAI.avoidTag = new string[] { "sceneObject", "boss", "obstacle" };
        instanceAI.hpDmgCountTime = 5;
        instanceAI.maxCombo = 4;
        instanceAI.attackDelayTime = 0.15f;
        instanceAI.attackComboTime = 0.08f;
        instanceAI.attackRange = 2.3f;
        instanceAI.attackRangeY = 1;
        instanceAI.attackRangeZ = 0.1f;
        instanceAI.atkRangeOffset = 0.5f;
        instanceAI.minMoveTime = 3;
        instanceAI.maxMoveTime = 10;
        instanceAI.minThinkTime = 0.5f;
        instanceAI.maxThinkTime = 2.5f;

        //characterData
        instanceAI.characterData.hp = 100;
        instanceAI.characterData.maxHp = 100;
        instanceAI.characterData.speed = 4.2f;
        instanceAI.characterData.targetTags = new string[] { "player", "allies" };
        // attackDatas must hold at least four entries; the last one hits hardest and knocks down.
        instanceAI.characterData.attackDatas[0].damage = 5;
        instanceAI.characterData.attackDatas[1].damage = 5;
        instanceAI.characterData.attackDatas[2].damage = 10;
        instanceAI.characterData.attackDatas[3].damage = 20;
        instanceAI.characterData.attackDatas[3].hitSoundIdx = new int[] { 1 };
        instanceAI.characterData.attackDatas[2].hitDown = false;
        // Attack 2 is given no push on the ground or in the air.
        instanceAI.characterData.attackDatas[2].attackForce = new Vector3[] { new Vector3(0, 0, 0) };
        instanceAI.characterData.attackDatas[2].attackForceAir = new Vector3[] { new Vector3(0, 0, 0) };
        instanceAI.characterData.attackDatas[3].hitDown = true;
        // The forces are scaled by 6, giving (5.4, 7.8, 0) on the ground and (1.2, 6, 0) in the
        // air.
        instanceAI.characterData.attackDatas[3].attackForce = new Vector3[] { new Vector3(0.9f, 1.3f, 0) * 6 };
        instanceAI.characterData.attackDatas[3].attackForceAir = new Vector3[] { new Vector3(0.2f, 1, 0) * 6 };
        // Needs an object tagged SceneController that has a sceneControl component.
        sceneControl sceneControl = GameObject.FindGameObjectWithTag("SceneController").GetComponent<sceneControl>();
        sceneControl.changeMusic();
    }
}
