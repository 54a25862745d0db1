/*
 * Stage-select version of the character scroll view. Submitting raises StageSelected with the
 * centered item's name when that item is enabled, then locks control; a disabled item only plays
 * the disable sound. Cancel loads the SelectCharacter2 scene.
 */
using UnityEngine;
using CharController;
using UnityEngine.SceneManagement;
using Rewired;
using Sprites;
using Spriter2Unity;

public class selectStageScrollView : baseGUIControl.selectCharacterScrollView{

	public delegate void stageselected(GameObject scrollView, string selectedStage);
	public AudioClip enableClickSound;
	public AudioClip disableClickSound;

	/// <summary>
	/// Once this is true, changeSelection ignores input and the enable sound does not play again.
	/// </summary>
	public bool _stageSelected;
	public float volume = 1.0f;
	public event stageselected StageSelected;

	public override void Start () {
		// A negative playerId binds to Rewired's system player.
		if(playerId >= 0)
			playerInput = Rewired.ReInput.players.GetPlayer( playerId );
		else
			playerInput = Rewired.ReInput.players.GetSystemPlayer();
		selectedPanel = transform.parent.gameObject;
		scrollview = gameObject.GetComponent<UIScrollView>();
		grid = scrollview.transform.Find ("Grid").GetComponent<UIGrid>();
		_stageSelected = false;
	}

	public override void changeSelection(float horizontal) {
		if(!_stageSelected) {
			Debug.Log("Selection changed.");
			base.changeSelection(horizontal);
		}
	}

	public override void submitDown(){
		UICenterOnChild scrollView = grid.GetComponent<UICenterOnChild> ();
		Debug.Log ("Selected Stage: " + scrollView.centeredObject.name);
		
		if(StageSelected != null){
			if(scrollView.centeredObject.GetComponent<stageScrollViewItem> ().enable){
				StageSelected(scrollview.gameObject, scrollView.centeredObject.name);
				
				if(enableClickSound != null)
				if(!_stageSelected) NGUITools.PlaySound(enableClickSound);

				_stageSelected = true;
				LockControl();
			}
			else{
				if(disableClickSound != null)
					NGUITools.PlaySound(disableClickSound);
			}
		}

	}

	public override void cancelDown()
	{
		selectCharacterControl2.killMusic();
		SceneManager.LoadScene("SelectCharacter2");
	}
	public override void startDown(){
	}
}
