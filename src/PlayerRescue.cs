/*
 * Runs a timed rescue zone around a downed player, the rescueTarget. Players other than the target
 * enter the sphere trigger and are tracked in enterPlayers, with a per-name seconds counter in
 * counter. Each FixedUpdate either advances those counters while someone is rescuing or ticks the
 * zone's countdown down. The rescue path starts the rescuePlayer coroutine and raises
 * playerRescued, while the timeout path calls setPlayerDown and raises playerDown. Both paths end
 * in endRescue, which hides the UI, disables the collider and destroys the zone after a delay.
 * OnGUI copies the countdown and the leading counter into the text and slider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlayerRescue : MonoBehaviour
{
	public player rescueTarget;
	public GameObject activeEffect;
	public GameObject rescueEffect;
	public GameObject rescueText;
	public GameObject rescueCountDownText;
	public GameObject rescueProgress;
	public bool rescued = false;
	public float rescueTime;
	public float countDownTime;

	public List<GameObject> enterPlayers = new List<GameObject>();
	/// <summary>
	/// Counters are keyed by player GameObject name, so two players with the same name share one
	/// entry.
	/// </summary>
	[SerializeField]
	public Dictionary<string, float> counter = new Dictionary<string, float>();
	private float _rescueTimeCounter;
	private float _countDownTime;
	private bool _rescued;
	private GameObject _rescuingPlayer;

	public delegate GameObject playerdown(GameObject player);
	public event playerdown playerDown;

	public delegate void playerrescued(GameObject RescueObject, GameObject RescuedPlayer);
	public event playerrescued playerRescued;

	void Start()
	{
		// Start overwrites any inspector values for these two fields, so 3.5 and 60 always apply.
		// The slider's maximum is tied to rescueTime, so it fills as the leading counter
		// approaches it.
		rescueTime = 3.5f;//time in seconds needed to rescue player.
		countDownTime = 60;//Default time to allow the Trigger alive after the rescueTarget is Fall.
		_rescueTimeCounter = 0.0f;//counter for rescueing.
		_countDownTime = countDownTime;//countdown timer variable.
		if (rescueProgress != null)
		{
			rescueProgress.GetComponent<Slider>().minValue = 0;
			rescueProgress.GetComponent<Slider>().maxValue = rescueTime;
			rescueProgress.SetActive(false);
		}
	}

	private void OnGUI()
	{
		if (rescueCountDownText.activeInHierarchy)
		{
			rescueCountDownText.GetComponent<TextMeshPro>().SetText(_countDownTime.ToString("N0"));
		}
		if (rescueProgress.activeInHierarchy && rescueProgress.GetComponent<Slider>() != null)
		{
			rescueProgress.GetComponent<Slider>().value = _rescueTimeCounter;
		}
	}

	private void FixedUpdate()
	{
		// While anyone is rescuing, _countDownTime is neither decremented nor reset, so the
		// countdown pauses and resumes from where it stopped.
		if (isPlayerRescuing())
		{
			rescueProgress.SetActive(true);
			rescueCountDownText.SetActive(false);
			updateRescuingData();
			_rescueTimeCounter = RescueStatus();
			if (_rescueTimeCounter > rescueTime)
			{
				// This can start one coroutine on every physics step until the first one finishes
				// its 0.1 s wait. The _rescued check inside rescuePlayer stops the later ones from
				// reviving the target again.
				StartCoroutine(rescuePlayer());
			}
		}
		else
		{
			rescueProgress.SetActive(false);
			rescueCountDownText.SetActive(true);
			_countDownTime -= Time.fixedDeltaTime;
			if (_countDownTime <= 0)
			{
				// setPlayerDown may be reached on later steps too, but endRescue sets _rescued, so
				// playerDown fires once.
				_countDownTime = 0;
				//Set Down player!
				setPlayerDown();
			}
			// Any gap in rescuing sends every counter back to zero, so a rescue must be held
			// continuously for the full rescueTime.
			_rescueTimeCounter = 0.0f;
			resetRescuingTimer();
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// The tag and name checks use the collider's root object, so child colliders of a player
		// count as that player, and the rescue target itself is ignored.
		if (other.transform.root != null && other.transform.root.tag == "player")
		{
			if (rescueTarget != null && other.transform.root.name != rescueTarget.name)
			{
				player p = other.transform.root.GetComponent<player>();
				if (p != null)
				{
					p.inRescueArea = true;
					Debug.Log(other.name + "(" + other.tag + ") Player " + p.name + " enter Trigger");
					// inRescueArea is set even when the player is already listed or cannot rescue.
					// Duplicates are rejected by name.
					if (!checkPlayerInList(p.name) && p.checkPlayerCanRescue())
					{
						enterPlayers.Add(p.gameObject);
						addReplaceRescuingData(p.gameObject);
					}
				}
			}
		}
	}

	public IEnumerator rescuePlayer()
	{
		yield return new WaitForSeconds(0.1f);
		if (rescueEffect != null && !_rescued)
		{
			_rescued = true;
			rescueTarget.gameObject.SetActive(true);
			rescueTarget.hasDied = false;
			// The rescuer's hp is halved and shared with the target, so a rescuer at 100 leaves
			// both at 50. The target's value is read before the rescuer's is changed.
			rescueTarget.characterData.hp = _rescuingPlayer.GetComponent<player>().characterData.hp / 2;
			_rescuingPlayer.GetComponent<player>().characterData.hp = _rescuingPlayer.GetComponent<player>().characterData.hp / 2;
			_rescuingPlayer.GetComponent<player>().inRescueArea = false;
			yield return new WaitForSeconds(0.2f);
			rescueTarget.getUp();
			// The effect sits at ground height under the target and is parented to it, so it stays
			// with the target after this zone is destroyed.
			rescueEffect.transform.position = new Vector3(rescueTarget.transform.position.x, rescueTarget.getGroundPos().y, rescueTarget.transform.position.z);
			rescueEffect.transform.parent = rescueTarget.transform;
			rescueEffect.SetActive(true);
			if (GetComponent<AudioSource>() != null)
			{
				GetComponent<AudioSource>().Play();
			}

			//Notify listeners that a player has been rescued.
			if (playerRescued != null)
			{
				playerRescued(this.gameObject, rescueTarget.gameObject);
			}
			// The 1.5 s delay keeps the zone alive long enough for the coroutine and the effects
			// to finish.
			endRescue(1.5f);

		}

	}

	public void setPlayerDown()
	{
		if (!_rescued)
		{
			if (playerDown != null)
			{
				playerDown(rescueTarget.gameObject);
			}
			endRescue(0.3f);
		}
	}

	/// <summary>
	/// Marks the zone finished, hides every UI object that exists, and clears inRescueArea on all
	/// tracked players. The object is then destroyed after t seconds, and disabling the collider
	/// first stops further enter and exit events.
	/// </summary>
	public void endRescue(float t)
	{
		_rescued = true;
		if (activeEffect != null)
		{
			activeEffect.SetActive(false);
		}

		if (rescueText != null)
		{
			rescueText.SetActive(false);
		}

		if (rescueCountDownText != null)
		{
			rescueCountDownText.SetActive(false);
		}

		if (rescueProgress != null)
		{
			rescueProgress.SetActive(false);
		}
		GetComponent<SphereCollider>().enabled = false;
		resetAllPlayerStatus();
		Destroy(this.gameObject, t);
	}

	public void resetAllPlayerStatus()
	{
		foreach (GameObject p in enterPlayers)
		{
			p.GetComponent<player>().inRescueArea = false;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.transform.root != null && other.transform.root.tag == "player")
		{
			if (rescueTarget != null && other.transform.root.name != rescueTarget.name)
			{
				player p = other.transform.root.GetComponent<player>();
				if (p != null)
				{
					p.inRescueArea = false;
					Debug.Log(other.name + "(" + other.tag + ") Player " + p.name + " exit Trigger");
					if (checkPlayerInList(p.name))
					{
						enterPlayers.Remove(p.gameObject);
						removeRescuingData(p.gameObject);
					}
				}
			}
		}
	}

	public bool isPlayerRescuing()
	{
		if (enterPlayers.Count > 0)
		{
			foreach (GameObject p in enterPlayers)
			{
				if (p.GetComponent<player>().isRescuing())
				{
					return true;
				}
			}
			return false;
		}
		return false;
	}

	public bool isPlayerRescuing(string playerName)
	{
		GameObject player = findPlayerInList(playerName);
		if (player != null)
		{
			return isPlayerRescuing(player);
		}
		else
		{
			return false;
		}
	}

	public bool isPlayerRescuing(GameObject player)
	{
		if (player.GetComponent<player>().isRescuing())
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public float RescueStatus()
	{
		// The keys are copied so the loop works on a fixed list.
		List<string> keys = new List<string>(counter.Keys);
		float MaxCounting = 0.0f;
		foreach (string key in keys)
		{
			if (counter[key] > MaxCounting)
			{
				MaxCounting = counter[key];
				// The rescuer is only replaced when a counter is above zero. With counters A 1.2
				// and B 2.0 this returns 2.0 and picks B, while all-zero counters return 0 and
				// keep the previous rescuer.
				_rescuingPlayer = findPlayerInList(key);
			}
		}
		return MaxCounting;
	}

	public void updateRescuingData()
	{
		List<string> keys = new List<string>(counter.Keys);
		foreach (string key in keys)
		{
			// Each player's counter grows only while that player is rescuing and drops to 0
			// otherwise. Two players at once therefore time independently, and the larger counter
			// decides.
			if (isPlayerRescuing(key))
			{
				counter[key] = counter[key] + Time.fixedDeltaTime;
			}
			else
			{
				counter[key] = 0.0f;
			}
		}
	}

	public void resetRescuingTimer()
	{
		List<string> keys = new List<string>(counter.Keys);
		foreach (string key in keys)
		{
			counter[key] = 0.0f;
		}
	}

	public void addReplaceRescuingData(GameObject player)
	{
		if (counter.ContainsKey(player.name))
		{
			// A player who is already rescuing keeps their running count when re-added.
			if (isPlayerRescuing(player))
			{
				//if player are rescuing do nothing
			}
			else
			{
				counter[player.name] = 0.0f;
			}
		}
		else
		{
			counter.Add(player.name, 0.0f);
		}
	}

	public void removeRescuingData(GameObject player)
	{
		if (counter.ContainsKey(player.name))
		{
			counter[player.name] = 0.0f;
			counter.Remove(player.name);
		}
	}

	GameObject findPlayerInList(string chkName)
	{
		foreach (GameObject p in enterPlayers)
		{
			if (p.name == chkName)
			{
				return p;
			}
		}
		return null;
	}

	bool checkPlayerInList(string chkName)
	{
		foreach (GameObject p in enterPlayers)
		{
			if (p.name == chkName)
			{
				return true;
			}
		}
		return false;
	}
}
