/*
 * Runs the character-select screen for up to three players. Each selectCharacterScrollView reads
 * one Rewired player's input and steps through join, browse and ready states, raising events that
 * selectCharacterControl2 handles. The controller plays sounds, marks a readied character as
 * disabled in the other views and toggles the all-ready panel. On start it writes each ready
 * view's character into a StageControl.cacheData and fades to the stage-select scene. Cancelling
 * twice while no view is active returns to the main menu. Layout is recomputed on every GUI event,
 * so the views split the root panel into three columns around the screen centre.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using baseGUIControl;

public class selectCharacterControl2 : MonoBehaviour
{

	public GameObject inputManager;
	public UIPanel rootPanel;
	public UIPanel allReadyPanel;
	/// <summary>
	/// One scroll view per player slot, indexed by player id. The selectCharacterScrollView that
	/// raises events sits on each view's parent, and indexes 0, 1 and 2 map to the three cache
	/// fields and the three layout columns.
	/// </summary>
	public UIScrollView[] playerSelectView;	
	/// <summary>
	/// Filled and saved only when a start press finds every active view ready.
	/// </summary>
	public StageControl.cacheData cache;
	
	public AudioClip selectActive,selectChange,selectClick,selectCancel,selectDisable;

	private Camera _uiCam;
	/// <summary>
	/// Arms the two-press exit: it is set by the first cancel while no view is active and cleared
	/// whenever a view activates.
	/// </summary>
	private bool _cancelHasDown;
	/// <summary>
	/// Set once the exit fade begins; it blocks a second fade and makes later cancels do nothing.
	/// </summary>
	private bool _fadingToNexScene;
	private GameObject _inputManager;
	/// <summary>
	/// Static so killMusic can reach the music object found in Start, which survives scene loads.
	/// </summary>
	private static GameObject _music;
	private FileHandler.basicSettings _settings;

	/// <summary>
	/// Gap in screen pixels added to the column width when placing the left and right views.
	/// </summary>
	public float viewPanelOffsetX = 12f;
	public float fadeOutTime = 1.5f;
	public AudioClip startGame;


	void Awake(){		
		// WaitForSeconds in FadeToNextScene and the input delay both run on scaled time, so a zero
		// time scale left by another scene would stall them.
		Time.timeScale = 1;
	}

	// Use this for initialization
	void Start ()
	{
		// Lays out the columns before LogViewSize reads the view bounds.
		refreshCharacterItemsPosition();

		_fadingToNexScene = false;
		_uiCam = UICamera.mainCamera;		

		// Starts from default settings and replaces them with the saved file only when one exists,
		// so musicVol always has a value.
		_settings = new FileHandler.basicSettings();
		if(_settings.fileExists())
		{
			_settings = _settings.Load<FileHandler.basicSettings>();
		}
		
		if(playerSelectView.Length > 0)
		{
			foreach(UIScrollView psv in playerSelectView)
			{
				// All six handlers attach to the component on the view's parent, the same object
				// every other method looks up.
				psv.transform.parent.gameObject.GetComponent<selectCharacterScrollView>().onActive += selectCharacterScrollViewOnActive;
				psv.transform.parent.gameObject.GetComponent<selectCharacterScrollView>().onReady	+= selectCharacterScrollViewOnReady;
				psv.transform.parent.gameObject.GetComponent<selectCharacterScrollView>().onCancel	+= selectCharacterScrollViewOnCancel;
				psv.transform.parent.gameObject.GetComponent<selectCharacterScrollView>().onStart += selectCharacterScrollViewOnStart;
				psv.transform.parent.gameObject.GetComponent<selectCharacterScrollView>().onChange += selectCharacterScrollViewOnChange;
				psv.transform.parent.gameObject.GetComponent<selectCharacterScrollView>().onSelect	+= selectCharacterControl2OnSelect;
			}
		}			

		// Hidden at start; checkAllPlayersReady shows it only while all active views are ready.
		if(allReadyPanel != null)
		{
			allReadyPanel.gameObject.SetActive(false);
		}			

		// Plays the camera's enter transition when the UI camera carries the transitions
		// component; FadeToNextScene plays the matching exit.
		if(_uiCam != null && _uiCam.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX>() != null)
		{
			_uiCam.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX>().TransitionEnter();
		}
		
		_music = GameObject.Find("music");
		_inputManager = GameObject.Find("Rewired Input Manager");

		// Keeps the music playing into the next scene; it is destroyed only on the return to the
		// main menu or through killMusic.
		DontDestroyOnLoad(_music);

		_music.GetComponent<AudioSource>().volume = _settings.musicVol;

		LogViewSize();
	}

	void selectCharacterControl2OnSelect()
	{
	}
	
	void LogViewSize()
	{
		for(int i=0;i<playerSelectView.Length;i++)
		{			
			Debug.Log("Updated Select View[" + i + "] position: " + playerSelectView[i].transform.position.x + ", " + playerSelectView[i].transform.position.y);
			Debug.Log("Width:" + playerSelectView[i].bounds.size.x + ", Height: " + playerSelectView[i].bounds.size.y);

		}
	}
	
	void lockControl()
	{
		// Locked views stop reading input in Update, so no further submit, cancel or start reaches
		// this controller once the game is starting.
		if(playerSelectView.Length > 0)
		{
			foreach(UIScrollView psv in playerSelectView)
			{
				selectCharacterScrollView scrollViewRoot = psv.transform.parent.gameObject.GetComponent<selectCharacterScrollView>();
				scrollViewRoot.LockControl();
			}
		}
	}

	IEnumerator FadeToNextScene(float t)
	{
		// Guards against a second fade; the flag is never cleared, since the scene is replaced
		// when the wait ends.
		if(!_fadingToNexScene){
			_fadingToNexScene = true;

			if(_uiCam != null && _uiCam.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX>() != null)
			{
				_uiCam.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX>().TransitionExit();
			}

			// Waits fadeOutTime seconds (1.5 by default) so the exit transition can finish before
			// the load.
			yield return new WaitForSeconds(t);
		
			UnityEngine.SceneManagement.SceneManager.LoadScene("SelectStage");
		}
	}

	void selectCharacterScrollViewOnChange(int playerId, bool hasChange)
	{
		// hasChange is true whenever the stick passed the threshold, even when no neighbour
		// existed, so the sound also plays at the end of the list.
		if(selectChange != null && hasChange)
		{
			NGUITools.PlaySound(selectChange);
		}
	}

	void selectCharacterScrollViewOnStart(int playerId, bool isActive)
	{

		// Only a start press from an active view counts, and only when isAllPlayersReady holds,
		// which also needs at least one active view.
		if(isActive && isAllPlayersReady())
		{
			cache = new StageControl.cacheData();
			cache.CreateCacheData();

			// Example: view 0 ready, view 1 not joined and view 2 ready gives selectedCharacter
			// and selectedCharacter3 their names and selectedCharacter2 an empty string. Views
			// past index 2 match no case and are not stored.
			for(int i=0 ; i<playerSelectView.Length ; i++)
			{
				GameObject rootPlayerView = playerSelectView [i].transform.parent.gameObject;
				selectCharacterScrollView scsView = rootPlayerView.GetComponent<selectCharacterScrollView>();
			
				if (scsView.ready)
				{					
					switch(i)
					{
					case 0: cache.selectedCharacter = scsView.selectedCharacter;
						break;
					case 1: cache.selectedCharacter2 = scsView.selectedCharacter;
						break;
					case 2: cache.selectedCharacter3 = scsView.selectedCharacter;
						break;
					}

				}else{
					switch(i)
					{
					case 0: cache.selectedCharacter = string.Empty;
						break;
					case 1: cache.selectedCharacter2 = string.Empty;
						break;
					case 2: cache.selectedCharacter3 = string.Empty;
						break;
					}
				}
			}
		
			// The sound is skipped when a fade is already running.
			if(startGame != null && !_fadingToNexScene){
				NGUITools.PlaySound(startGame);
			}

			// The cache is saved before the fade starts and the controls are locked after it, so
			// the stored selection cannot change during the wait.
			cache.Save(false);
			StartCoroutine(FadeToNextScene(fadeOutTime));
			lockControl();

		}
	}

	void selectCharacterScrollViewOnCancel(int playerId, string selectedCharacter, GameObject selectedObj)
	{	
		// Once the fade has begun, cancels are ignored, so the exit cannot turn into a return to
		// the menu.
		if(!_fadingToNexScene){
		
			if(selectCancel != null)
			{
				NGUITools.PlaySound(selectCancel);
			}

			// Re-enables the cancelled character for the other players before the ready check, so
			// the all-ready panel reflects the freed slot; one another player holds stays locked.
			if(!checkIsDisable(playerId, selectedCharacter))
				enableOtherPlayerItem(playerId, selectedCharacter);
			
			checkAllPlayersReady();

			// Restores the item's normal sprite, undoing the sketch look that onReady applied.
			if(selectedObj){
				Transform charImgObj = selectedObj.transform;
				GameObject sketch = charImgObj.Find("sketch").gameObject;
				GameObject img = charImgObj.Find("2D Sprite").gameObject;
				if(sketch)
					sketch.SetActive(false);
				if(img)
					img.SetActive(true);
			}		

			// With no view active, the first cancel only arms _cancelHasDown. A second cancel,
			// with no view activating in between, destroys the music and loads the main menu.
			if(checkActivedViewCount() == 0){

				if(_cancelHasDown){	

					if(_music != null)
					{
						Destroy(_music);
					}
				
					UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu2");
				
				}else{
					_cancelHasDown = true;
				}
			}
		}
	}

	void selectCharacterScrollViewOnActive (int playerId)
	{
		if(selectActive != null)
		{
			NGUITools.PlaySound(selectActive);
		}
	
		// Any view joining disarms the pending exit from the two-press cancel.
		_cancelHasDown = false;
		// A newly active view is not yet ready, so this hides the all-ready panel.
		checkAllPlayersReady();
	}

	void selectCharacterScrollViewOnReady (int playerId, string selected, GameObject selectedObj)
	{
		// Rejects a character another ready player already holds, and clears the ready state the
		// view may have already set when the item was not flagged disabled.
		if(checkIsDisable(playerId, selected))
		{			
			selectCharacterScrollView ownView = playerSelectView[playerId].transform.parent.gameObject.GetComponent<selectCharacterScrollView>();
			ownView.selectedPanel.SetActive(false);
			ownView.enable = true;
			ownView.ready = false;
			if(selectDisable != null)
			{
				NGUITools.PlaySound(selectDisable);
			}
			return;
		}
		else{

			// Switches the chosen item to its sketch image, the marker that onCancel reverses.
			Transform charImgObj = selectedObj.transform;
			GameObject sketch = charImgObj.Find("sketch").gameObject;
			GameObject img = charImgObj.Find("2D Sprite").gameObject;
			if(sketch)
				sketch.SetActive(true);
			if(img)
				img.SetActive(false);
			
			if(selectClick != null)
			{
				NGUITools.PlaySound(selectClick);
			}

			Debug.Log("Player " + playerId + " is ready. Selected: " + selected);
		
			// Marks the character as disabled in every other view, so submitDown there will refuse
			// to set ready on it.
			disableOtherPlayerItem (playerId, selected);	
		
			checkAllPlayersReady();
		}
	}

	/// <summary>
	/// Returns true when any other ready view is centred on an item with the given name. It
	/// compares that grid's centred object, not the stored selectedCharacter.
	/// </summary>
	bool checkIsDisable(int playerId, string selected)
	{
		for(int i = 0; i < playerSelectView.Length; i ++)
		{
			if(i != playerId && playerSelectView[ i ] != null)
			{
				GameObject rootPlayerView = playerSelectView [i].transform.parent.gameObject;
				selectCharacterScrollView scsView = rootPlayerView.GetComponent<selectCharacterScrollView>();
			
				if (scsView.ready)
				{					
					UICenterOnChild center = scsView.grid.GetComponent<UICenterOnChild>();

					if(center.centeredObject.name == selected)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Flags every item named selected in all views except playerId's;
	/// selectCharacterScrollViewItem shows its disable panel from that flag on the next GUI event.
	/// </summary>
	void disableOtherPlayerItem(int playerId, string selected)
	{
		for(int i = 0; i < playerSelectView.Length; i ++)
		{
			if(i != playerId)
			{
				GameObject view = playerSelectView[ i ].transform.parent.gameObject;
				selectCharacterScrollView scsView = view.GetComponent<selectCharacterScrollView>();
				
				for(int j = 0; j < scsView.charItem.Count; j ++)
				{
					if(scsView.charItem[j].name == selected)
					{
						Debug.Log("Disable player" + playerId + " " + selected + "item.");
						scsView.charItem[ j ].GetComponent<selectCharacterScrollViewItem>().disable = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Clears the disable flag on items named selected in every other view, reversing
	/// disableOtherPlayerItem.
	/// </summary>
	void enableOtherPlayerItem(int playerId, string selected)
	{
		for(int i = 0; i < playerSelectView.Length; i ++)
		{
			if(i != playerId)
			{
				GameObject view = playerSelectView[ i ].transform.parent.gameObject;
				selectCharacterScrollView scsView = view.GetComponent<selectCharacterScrollView>();
				
				for(int j = 0; j < scsView.charItem.Count; j ++)
				{
					if(scsView.charItem[j].name == selected)
					{
						Debug.Log("Enable player" + playerId + " " + selected + "item.");
						scsView.charItem[ j ].GetComponent<selectCharacterScrollViewItem>().disable = false;
					}
				}
			}
		}
	}
	
	void Update ()
	{
	}

	/// <summary>
	/// Runs on every GUI event, often several times a frame, so the column layout follows screen
	/// and panel size changes.
	/// </summary>
	void OnGUI()
	{
		refreshCharacterItemsPosition();
	}

	void saveCacheData()
	{
	}

	/// <summary>
	/// Shows or hides the all-ready panel from isAllPlayersReady and returns the same result; a
	/// null view array counts as not ready.
	/// </summary>
	public bool checkAllPlayersReady()
	{
		if(playerSelectView != null){
			if(isAllPlayersReady())
			{
				Debug.Log("All Players ready.");
			
				if(allReadyPanel != null)
				{
					allReadyPanel.gameObject.SetActive (true);
				}
			
				return true;
			}else{
				if(allReadyPanel != null)
				{
					allReadyPanel.gameObject.SetActive (false);
				}
			
				return false;
			}
		}
		else{
			return false;
		}
	}

	/// <summary>
	/// Views that never joined are ignored, and only active views must be ready. Example: the
	/// states (active, ready), (inactive), (active, not ready) return false at the third view. With
	/// no view active, the count check returns false.
	/// </summary>
	public bool isAllPlayersReady()
	{
		for(int i=0 ; i<playerSelectView.Length ; i++)
		{
      		if(playerSelectView[i] != null){
			GameObject rootPlayerView = playerSelectView [i].transform.parent.gameObject;
			selectCharacterScrollView scsView = rootPlayerView.GetComponent<selectCharacterScrollView>();

			if(scsView.active && !scsView.ready)
			{
		
				return false;
			}
			
		}}

		if(checkActivedViewCount() == 0){
			return false;
		}

		return true;
	}

	/// <summary>
	/// Counts views whose active flag is set. submitDown sets the flag on the join prompt, and
	/// cancel clears it when returning there.
	/// </summary>
	public int checkActivedViewCount()
	{
		int count = 0;

		for(int i=0 ; i<playerSelectView.Length ; i++)
		{
			GameObject rootPlayerView = playerSelectView [i].transform.parent.gameObject;
			selectCharacterScrollView scsView = rootPlayerView.GetComponent<selectCharacterScrollView>();
			
			if(scsView.active)
			{
				count += 1;
			}		
		}

		return count;

	}

	/// <summary>
	/// Splits the root panel's width into three columns centred on the screen and sizes each player
	/// panel to one column. It then lays that view's grid items side by side at the grid panel's
	/// width.
	/// </summary>
	public void refreshCharacterItemsPosition()
	{
		float  panelWidth = 0;
		float[] viewCenterX = new float[3];
		
		if( rootPanel != null)
		{
			// Without a root panel the player panels are neither moved nor resized; only the grid
			// items are laid out.
			panelWidth = rootPanel.GetViewSize().x / 3;
		}

		// Example: a root view width of 1200 gives columns 400 wide. On a 1920-pixel screen with
		// the default offset of 12, the centres are 548 (960 - 412), 960 and 1372 (960 + 412).
		// Screen.width/2 is integer division, so an odd width rounds down.
		viewCenterX[1] = Screen.width/2;
		viewCenterX[0] = viewCenterX[1] - (panelWidth + viewPanelOffsetX);
		viewCenterX[2] = viewCenterX[1] + (panelWidth + viewPanelOffsetX);
		
		for(int i = 0; i < playerSelectView.Length; i++)
		{
			
			if( rootPanel != null)
			{			
				//refresh panel size
				UIPanel panel = playerSelectView[i].transform.parent.gameObject.GetComponent<UIPanel>();		
				// The root panel's screen y is reused, so every column sits at the root panel's
				// height and only x differs per view.
				Vector3 rootPanelVector = UICamera.mainCamera.WorldToScreenPoint(rootPanel.transform.position);			
		
				panel.SetRect(0,0,panelWidth,rootPanel.GetViewSize().y);			
				panel.transform.position = UICamera.mainCamera.ScreenToWorldPoint(new Vector3(viewCenterX[i],rootPanelVector.y,0));
			}
			
			// Items sit one grid-view width apart: with a 400-wide grid panel, item j goes to
			// local x = 400 * j, so centring on an item shows one at a time.
			UIGrid grid = playerSelectView[i].transform.Find("Grid").GetComponent<UIGrid>();
		
			List<Transform> itemList = grid.GetChildList();
		
			for(int j = 0; j < itemList.Count; j++)
			{
				// An item with its own UIPanel is sized through it; otherwise a UIWidget is used,
				// and an item with neither is left in place.
				UIPanel childPanel = itemList[j].GetComponent<UIPanel>();

				if(childPanel != null)
				{
					childPanel.SetRect(0,0,grid.GetComponent<UIPanel>().GetViewSize().x,grid.GetComponent<UIPanel>().GetViewSize().y);
					itemList[j].transform.localPosition = new Vector3(grid.GetComponent<UIPanel>().GetViewSize().x * j, 0 , 0);
				
				}else{
				
					UIWidget childWidget = itemList[j].GetComponent<UIWidget>();
				
					if(childWidget != null)
					{
						childWidget.SetRect(0,0,grid.GetComponent<UIPanel>().GetViewSize().x,grid.GetComponent<UIPanel>().GetViewSize().y);
						itemList[j].transform.localPosition = new Vector3(grid.GetComponent<UIPanel>().GetViewSize().x * j, 0 , 0);
					
					}
				}
			}
		}
	}

	/// <summary>
	/// Lets other code stop the menu music that DontDestroyOnLoad kept alive; it does nothing when
	/// the music is already gone.
	/// </summary>
	public static void killMusic()
	{
		if(_music != null)
		{
			Destroy(_music);
		}
	}

  public void ShowControllerApplet()
  {
  }

}


namespace baseGUIControl
{
	/// <summary>
	/// Drives one player's column through three states shown by its panels: join prompt
	/// (activePanel visible), browsing (scroll view shown, enable true) and ready (selectedPanel
	/// visible, ready true). It raises an event for each input and leaves cross-player rules to the
	/// listener.
	/// </summary>
	public class selectCharacterScrollView : MonoBehaviour
	{

		public delegate void onactive(int playerId);
		public delegate void onready(int playerId, string selected, GameObject whoCancel);
		public delegate void oncancel(int playerId, string selected, GameObject whoCancel);
		public delegate void onstart(int playerId, bool isActive);
		public delegate void onchange(int playerId, bool hasChange);
		public delegate void onselect();

		/// <summary>
		/// Rewired player index, used both for input and as the id passed with every event. The
		/// controller indexes playerSelectView with it, so it must match this view's position
		/// there.
		/// </summary>
		public int playerId = 0;
		public GameObject activePanel;
		public GameObject selectedPanel;
		public GameObject disablePanel;
		public string selectedCharacter = string.Empty;
		public UIScrollView scrollview;
		public UIGrid grid;
		/// <summary>
		/// True only while browsing; changeSelection moves the selection only when it is set.
		/// </summary>
		public bool enable = true;
		public bool active = false;
		public bool ready = false;
		public bool debug = false;
		/// <summary>
		/// Grid children gathered in Start in hierarchy order; the controller matches them by name
		/// when disabling characters.
		/// </summary>
		public List<GameObject> charItem = new List<GameObject>();
		protected float _horizontal = 0f;
		protected float _vertical = 0f;
		protected bool _submit = false;
		protected bool _cancel = false;
		protected bool _start = false;
		protected bool _tips = false;
		protected bool _select = false;
		protected bool _locked = false;

		[SerializeField]
		protected Rewired.Player playerInput;
		
		/// <summary>
		/// Rewired action names read each frame in Update.
		/// </summary>
		private static string submit  = "UISubmit";
		private static string cancel  = "UICancel";
		private static string start   = "UIStart";
		private static string tips    = "UITips";
		private static string leftStickX = "UIHorizontal";
		private static string leftStickY = "UIVertical";
		private static string select = "UISelect"; 	
		private float _inputDelay;
		/// <summary>
		/// Seconds that must pass after an action before the next is accepted; 0.15 at 60 frames a
		/// second is about nine frames.
		/// </summary>
		public float inputDelayTime  = 0.15f;

		public bool isLocked{ get{ return _locked; }}

		public virtual void Start()
		{		
			// The player is taken from Rewired once here; Update retries when it is null.
			playerInput = Rewired.ReInput.players.GetPlayer( playerId );

						
			activePanel 	= transform.Find("ActivePanel").gameObject;
			selectedPanel 	= transform.Find("SelectedPanel").gameObject;
			disablePanel	= transform.Find("disable").gameObject;
			scrollview		= transform.Find("ScrollView").GetComponent<UIScrollView>();	
			
			grid			= scrollview.transform.Find("Grid").GetComponent<UIGrid>();
		
			if(grid != null)
			{
				foreach(Transform child in grid.transform)
				{
					charItem.Add(child.gameObject);
				}
				
				for(int i=0;i< charItem.Count ;i++)
				{					
					Transform item = charItem[i].transform;
					
					if(disablePanel != null)
					{			
						// Each item gets its own copy of the disable panel, parented to it and
						// renamed. All four anchors are pinned to the item at zero offset, so the
						// copy covers the item exactly.
						GameObject tempDis = Instantiate(disablePanel, item.position, Quaternion.identity, item) as GameObject;
						tempDis.name = "disable";
		
						item.gameObject.AddComponent<selectCharacterScrollViewItem>();
					
						item.gameObject.GetComponent<selectCharacterScrollViewItem>().disablePanel = tempDis;			
						UISprite anchors = tempDis.GetComponent<UISprite>();
						anchors.leftAnchor.target = item;
						anchors.leftAnchor.absolute = 0;	
						anchors.rightAnchor.target = item;
						anchors.rightAnchor.absolute = 0;	
						anchors.topAnchor.target = item;
						anchors.topAnchor.absolute = 0;	
						anchors.bottomAnchor.target = item;
						anchors.bottomAnchor.absolute = 0;	
					}
				}		
			}
			
			// Browsing stays off until the first submit activates this view.
			enable = false;
		}

		void Update()
		{
			if(! _locked ){
			
				if( playerInput != null )
				{
					_horizontal = playerInput.GetAxis(leftStickX);
					_vertical   = playerInput.GetAxis(leftStickY);
					// Submit, cancel, start and tips fire on release, so a held button acts once.
					// Select uses GetButton, and since onSelect sets no delay, it is raised every
					// frame the button is held.
					_submit     = playerInput.GetButtonUp(submit);
					_cancel 	= playerInput.GetButtonUp(cancel);
					_start      = playerInput.GetButtonUp(start);
					_tips       = playerInput.GetButtonUp(tips);
					_select		= playerInput.GetButton(select);

					// All actions share one delay; an action during the delay is dropped, not
					// queued.
					if(_horizontal != 0 && _inputDelay <= 0f)
					{
						changeSelection(_horizontal);
					}
					
					if(_submit && _inputDelay <= 0f)
					{
						submitDown();                                                                                                     
					}

					if(_cancel && _inputDelay <= 0f)
					{
						cancelDown();
					}
					
					if(_start && _inputDelay <= 0f)
					{
						startDown();
					}					

					if(_select && _inputDelay <= 0f)
					{
						if (onSelect != null)
						{
							onSelect();
						}						
					}

				
				} else {
					Debug.LogWarning( "player input controller " + playerId + " is null!! Try to get input again." );
					if(Rewired.ReInput.isReady) {
						playerInput = Rewired.ReInput.players.GetPlayer( playerId );
					}
				}
			
			}
			// The delay counts down even while locked.
			if(_inputDelay > 0f)
			{
				_inputDelay -= Time.deltaTime;
			}

		}

		public void OnGUI()
		{
			if(debug)
			{
				Rect rect = new Rect(0f, 0f, 300f, 50f);
			
				Vector2 pivot = new Vector2(0f, 1f);
				rect.x = pivot.x + 5f;
				rect.y = Screen.height - pivot.y - rect.height - 60f;

				if(grid != null)
				{
					string centeredName = "Centered object" + grid.GetComponent<UICenterOnChild>().centeredObject.name;
					
					GUI.Label(rect, centeredName);
				}
			}
		}

		public void LockControl()
		{
			_locked = true;
		}

		
		public void UnlockControl()
		{
			_locked = false;
		}

		IEnumerator autoCenterObj(UICenterOnChild center, float t)
		{
			yield return new WaitForSeconds(t);

			if(center != null)
			{
				// Runs after 0.1 s so the scroll view, just activated in submitDown, has laid out
				// before it centres on the first item.
				center.CenterOn(charItem[0].transform);
			}
		}

		public virtual void submitDown()
		{	
			// On the join prompt a submit activates the view. While browsing it tries to ready on
			// the centred item. Once ready it only resets the delay.
			if(activePanel.activeInHierarchy){
			
				//set scrollview active
				UICenterOnChild center = grid.GetComponent<UICenterOnChild>();
				
				activePanel.SetActive(false);
			
				scrollview.gameObject.SetActive(true);

				active = true;
				enable = true;

				if(center != null){
					StartCoroutine(autoCenterObj(center, 0.1f));
				}

				if(onActive != null)
				{
					onActive(playerId);
				}
				

			}else if(! selectedPanel.activeInHierarchy){
				UICenterOnChild center = grid.GetComponent<UICenterOnChild>();
	
				// A disabled item does not set ready, but onReady is still raised so the listener
				// can play the rejection sound and reset the view.
				if(center != null && !center.centeredObject.GetComponent<selectCharacterScrollViewItem>().disable)
				{
					selectedPanel.SetActive(true);
					
					enable = false;	
					ready = true;
				}

				selectedCharacter = center.centeredObject.name;

				if(onReady != null)
				{			
					onReady(playerId, selectedCharacter, center.centeredObject);
				}
			}

			_inputDelay = inputDelayTime;
		}

		public virtual void cancelDown()
		{	
			if( !_locked ){

				// Steps back one state: ready goes back to browsing and browsing goes back to the
				// join prompt. On the join prompt nothing changes, but the event is still raised,
				// and the controller counts those presses toward leaving.
				if(activePanel.activeInHierarchy){
				}else if(selectedPanel.activeInHierarchy){
				
					//set selected panel
					selectedPanel.SetActive(false);
				
					enable = true;
					ready = false;
				}else{
					activePanel.SetActive(true);
					
					scrollview.gameObject.SetActive(false);
				
					enable = false;
				
					active = false;
				
					selectedCharacter = string.Empty;
				}

				UICenterOnChild center = new UICenterOnChild();
		
				if(grid != null)
				{
					center = grid.GetComponent<UICenterOnChild>();
					
					// The centred item's name overwrites selectedCharacter whenever an item is
					// centred, even after the browse-to-join step cleared it.
					if(center != null && center.centeredObject != null)
					{
						selectedCharacter = center.centeredObject.name;
					}	
				}
		
				if(onCancel != null)
				{
				
					onCancel(playerId,selectedCharacter, center.centeredObject);
				}
				
				_inputDelay = inputDelayTime;

			}
		}

		public virtual void startDown()
		{
			if(onStart != null)
			{
				// Passes whether this view has joined; the controller starts only when it has.
				onStart(playerId, active);			
			}
			
			_inputDelay = inputDelayTime;
		}

		public virtual void changeSelection (float horizontal)
		{
			bool hasChange = false;
			
			if(enable && ! _locked) {

				GameObject next = null;
				UICenterOnChild center = grid.GetComponent<UICenterOnChild>();
				
				UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
				
				if (center != null)
				{
					// Stick values within ±0.1 count as no move. Example: 0.5 asks the centred
					// item's UIKeyNavigation for its right neighbour, and -0.5 asks for its left.
					if (horizontal > 0.1f)
					{
						next = center.centeredObject.GetComponent<UIKeyNavigation>().GetRight();
						
						hasChange = true;
					}
					else if (horizontal < -0.1f)
					{
						next = center.centeredObject.GetComponent<UIKeyNavigation>().GetLeft();
						
						hasChange = true;
					}
				}
				
				
				if (next != null)
				{
					Debug.Log ("Current selected item: " + center.centeredObject.name + " next: " + next.name);
					center.CenterOn(next.transform);

					if (center != null)
					{
						//Make sure this component is enabled before calling CenterOn.
						if (center.enabled) 
						{
							center.CenterOn(next.transform);
						}
					}
					else if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
					{
						UIScrollView ins = panel.GetComponent<UIScrollView>();
						
						Vector3 constraint = -panel.cachedTransform.InverseTransformPoint(next.transform.position);
						
						if (!ins.canMoveHorizontally) constraint.x = panel.cachedTransform.localPosition.x;
						if (!ins.canMoveVertically) constraint.y = panel.cachedTransform.localPosition.y;
						SpringPanel.Begin(panel.cachedGameObject, constraint, 6f);
					}
				}
			
				// Raised whenever the view is browsing, even for a move that found no neighbour,
				// and the delay resets either way.
				if(onChange != null)
				{
					onChange(playerId, hasChange);
				}
				
				_inputDelay = inputDelayTime;
			
			}
			
		}

		/// <summary>
		/// Lets other code suppress input for one delay period.
		/// </summary>
		public void makeInputDelay(){
			_inputDelay = inputDelayTime;
		}

		public event onactive onActive;
		
		public event onready onReady;
		
		public event oncancel onCancel;
		
		public event onstart onStart;
		
		public event onchange onChange;
		
		public event onselect onSelect;
	}

	/// <summary>
	/// Holds a per-item disable flag set by the controller. OnGUI mirrors it onto the item's
	/// disable panel on each GUI event, so a change shows on the next one.
	/// </summary>
	public class selectCharacterScrollViewItem : MonoBehaviour
	{
		public bool disable;
		public GameObject disablePanel;

		public void OnGUI()
		{
			if(disablePanel != null)
			{
				disablePanel.SetActive(disable);
			}
		}
	}

}
