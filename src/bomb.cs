/*
 * A bomb that spawns its explosion object at start and hands it this bomb's attackData. On first
 * touching a "floor" object, it moves the explosion to its own position, activates it, raises
 * BombExplosion with the explode sound values, and destroys itself.
 */
using UnityEngine;
using CharController;

public class bomb : MonoBehaviour {

	public GameObject explosionObj;
	public bool shakeCamWhenExplode = true;
	public AttackData attackData;
	public flyingAttackObject flyAttackObj;
	public delegate void bombExplosion(GameObject bombObj, GameObject explObj, int soundIdx, float soundVol, bool shakeCamWhenExplode);
	public event bombExplosion BombExplosion;

	private bool _objectHasHit = false;
	private AudioSource _audio;
	private AudioSource _bombAudio;
	private GameObject _exp;

	// Use this for initialization
	void Start () {
		if(explosionObj!=null)
		{
			_audio = GetComponent<AudioSource>();
			if(_audio!=null)
			{
				_bombAudio = explosionObj.GetComponent<AudioSource>();
				if(_bombAudio!=null)
				{
					_bombAudio.volume = _audio.volume;
				}
			}
		}
		_exp = Instantiate(explosionObj,gameObject.transform.position,Quaternion.identity) as GameObject;
		_exp.GetComponent<flyingAttackObject>().attackData = attackData;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag == "floor" && !_objectHasHit)
		{
			// Destroy takes effect only at the end of the frame, so this flag stops a second floor
			// contact from firing again.
			_objectHasHit = true;
			_exp.transform.position = gameObject.transform.position;
			_exp.SetActive(true);
			//執行事件
			if(BombExplosion!=null)
			{
				BombExplosion(gameObject, _exp, attackData.createObjectExplodeSoundIdx, attackData.createObjectExplodeSoundVol, shakeCamWhenExplode);
				StageControl.mainStageControl.setAllControllersVibrate(0.3f,0.6f);
			}
			Debug.Log("bomb on floor");
			Destroy (gameObject);
		}
	}
}
