/*
 * Drives the character-selection screen. Start builds one selection penguin for each shop-listed
 * penguin the player can buy or already owns, spaces them penguinSpacing apart, and chooses the
 * one to select first. The camera moves only along z to face the selected penguin: dragging
 * scrolls it and a release snaps it to the nearest penguin, while the arrow methods step by index.
 * SelectPenguin is the one place that records the choice, updates labels, arrows and marks, and
 * raises penguinSelectEvent; the isclick flag locks input while an arrow-started camera tween
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSelectionScene : MonoBehaviour
{
	public Camera targetCamera;
	public PenguinSelectionMenu playMenu;
	public FeedPostMenu penguinUnlockedFeedPostMenu;
	/// <summary>
	/// One of these names is picked at random each time a different penguin is selected, and idle
	/// is queued after it.
	/// </summary>
	public string[] penguinSelectAnimationNames = new string[] { "select", "tinyjump", "wave", "bowing" };
	/// <summary>
	/// Distance between neighbouring penguins; OnPress also uses half of it as the flick offset
	/// when snapping.
	/// </summary>
	public float penguinSpacing = 4f;
	
	/// <summary>
	/// Raised from SelectPenguin with the new description, only when the selection actually
	/// changes.
	/// </summary>
	public event System.Action<PenguinDescription> penguinSelectEvent;
	
	/// <summary>
	/// Selection penguins in creation order; the index in this array drives the arrow methods and
	/// arrow-button visibility.
	/// </summary>
	private GameObject[] penguins;
	private GameObject targetPenguin;
	
	/// <summary>
	/// Screen position from the previous drag step; OnPress sets it on press so the first drag step
	/// measures from there.
	/// </summary>
	private Vector3 lastDragMousePosition;
	/// <summary>
	/// Screen-space delta of the last drag step; OnPress reads its x on release to detect a flick.
	/// </summary>
	private Vector3 dragSpeed;
	
	private GameObject m_SnowShopBtnUIObj;
	private GameObject m_FishShopBtnUIObj;

	public PowerupShopPanel powerupShopPanel;
	public UISprite iconSprite;
	public UILabel abilityName;
	public UILabel penguinName;
	
	public GameObject UI_boosterDescObj = null;
	public UILabel UI_boosterDescText = null;
	
	public UISprite spriteBG;
	
	public GameObject m_item_newmark;
	public GameObject m_newmark_r;
	public GameObject m_newmark_l;
	public GameObject m_hotDeal;
	public UILabel m_hotDealText;

	/// <summary>
	/// Finds the shop buttons by child name under playMenu; must run before InitSceneUI subscribes
	/// to their clicks, and OnDestroy unsubscribes from the same objects.
	/// </summary>
	void FindGameObjects()
	{
		m_FishShopBtnUIObj = playMenu.transform.FindChild( "buyFishButton").gameObject;
		m_SnowShopBtnUIObj = playMenu.transform.FindChild( "buySnowButton").gameObject;
	}
	void InitSceneUI()
	{
		UIEventListener.Get( m_SnowShopBtnUIObj ).onClick += ShowBuySnowPopup ;
		UIEventListener.Get( m_FishShopBtnUIObj ).onClick += ShowBuyFishPopup ;

	}
	
	public void ShowBuySnowPopup( GameObject go )
	{
		// show Buy Popup
		Global.Inst.PopupMgr.ShowPopup( PopupType.SnowShop );
	}
	
	public void ShowBuyFishPopup( GameObject go )
	{
		// show Buy Popup
		Global.Inst.PopupMgr.ShowPopup( PopupType.FishShop );
	}

	// called at the exit function of the scene(Title Scene)
	void Start ()
	{
		// The night background is used only when background effects are on and a skybox exists;
		// both branches set the same scale.
		if ( DataManager.Inst.ConfigData.BGEffectOn && DataManager.Inst.PlayerData.setup_data.IsSkyboxExist() )
		{
			spriteBG.spriteName = "background02_night";
			spriteBG.transform.localScale = new Vector3( 32, 23, 0);
		}
		else
		{
			spriteBG.spriteName = "background02_day";
			spriteBG.transform.localScale = new Vector3( 32, 23, 0);
		}
		
		// A non-empty tip string from login data shows the matching mark here; SelectPenguin
		// re-evaluates these marks once it knows whether each arrow is visible.
		if ( DataManager.Inst.PlayerData.login_data.tip_char_left != string.Empty )
		{
    		m_newmark_l.SetActive( true );
		}
		else
		{
			m_newmark_l.SetActive( false );
		}
		
		if ( DataManager.Inst.PlayerData.login_data.tip_char_right != string.Empty )
		{
    		m_newmark_r.SetActive( true );
		}
		else
		{
			m_newmark_r.SetActive( false );
		}
		
		// The hot-deal badge displays the tip text itself, and is cleared when there is no tip.
		if ( DataManager.Inst.PlayerData.login_data.tip_poweritem != string.Empty )
		{
    		m_hotDeal.SetActive( true );
			
			m_hotDealText.text = DataManager.Inst.PlayerData.login_data.tip_poweritem;
		}
		else
		{
			m_hotDeal.SetActive( false );
			m_hotDealText.text = string.Empty;
		}
		
		Utils.CameraUtils.FadeCamera(0.25f);
		
		// The buttons must be found before InitSceneUI attaches click handlers to them.
		FindGameObjects();
		InitSceneUI();
		powerupShopPanel.InitItem();
		
		// Removed again in OnDestroy; this subscription resolves to the private overload that
		// takes the event object.
		MainController.instance.AddGameEventListener<GameEvents.UnlockPenguinEvent>(OnUnlockPenguin);
		
		// patch for any new clothing items for returning players.
		ClothingItemDatabase.EnsureDefaultItems(MainController.instance.localPlayer);
		
		PenguinDescription[] allPenguinDescriptions = PenguinDatabase.GetAllPenguinDescriptionsInShop();
		GameObject defaultSelectedPenguin = null;
		
		List<GameObject> penguinsToCreate = new List<GameObject>();
		
		for (int i = 0; i < allPenguinDescriptions.Length; i++)
		{
			PenguinDescription currentPenguin = allPenguinDescriptions[i];
			
			// pick either default penguin or first available penguin found
			
			if (currentPenguin.AvailableInShop() || MainController.instance.localPlayer.OwnsItem(currentPenguin)) {
           		// Each instance is an empty selection prefab; SetPenguinDescription then builds
           		// the actual model under it.
           		GameObject selectionPenguin = MainController.instance.InstantiateGameObjectUnderRootScene("CharacterSelection/selection_penguin");
				SelectionPenguinController selectionPenguinController = selectionPenguin.GetComponent<SelectionPenguinController>();
				// Penguins with id 2090 or above get a fixed rotation of (345, 270, 0);
				// SelectPenguin also hides the customization background for the same id range.
				if(allPenguinDescriptions[i].id >= 2090)
				{
					
                    selectionPenguin.transform.transform.eulerAngles = new Vector3(345, 270, 0 );
                }
				DebugUtils.AssertNotNull(selectionPenguinController, "Selection penguin created from prefab must contain SelectionPenguinController component.");
				selectionPenguinController.SetPenguinDescription(currentPenguin);
				
				penguinsToCreate.Add(selectionPenguin);
				selectionPenguinController.PlayAnimation("idle");
				
				// The last-played character wins whatever its position in the list: a
				// default-flagged penguin is taken only while nothing has been chosen, and a later
				// last-played match overwrites it.
				if (currentPenguin.id == DataManager.Inst.PlayerData.login_data.last_character_id) {
					defaultSelectedPenguin = selectionPenguin;
				} else if (defaultSelectedPenguin == null && currentPenguin.isDefault) {				
					defaultSelectedPenguin = selectionPenguin;
				}
			}			
		}
		
		penguins = penguinsToCreate.ToArray();
		
		Utils.GameObjectUtils.PositionInGrid(penguins, Vector3.zero, 0, 0, penguinSpacing);
		
		// Falls back to the first created penguin when neither a last-played nor a default-flagged
		// penguin was found.
		if (defaultSelectedPenguin == null)
		{
			defaultSelectedPenguin = penguins[0];
		}
		
		// The camera starts 5 units before the chosen penguin on z, so the non-instant
		// SelectPenguin below tweens it forward onto that penguin.
		Vector3 cameraPositionForInitialPenguin = targetCamera.transform.position;
		cameraPositionForInitialPenguin.z = defaultSelectedPenguin.transform.position.z - 5f;
		targetCamera.transform.position = cameraPositionForInitialPenguin;
		
		SelectPenguin(defaultSelectedPenguin, false);

		if ( DataManager.Inst.ConfigData.BoostInfo != string.Empty )
		{
			// BoostInfo is comma-separated and its second field is shown, so "x,y" displays "y";
			// at least two fields are needed.
			string[] boostInfo = DataManager.Inst.ConfigData.BoostInfo.Split( ","[0] );

			UI_boosterDescObj.SetActive(true);
			UI_boosterDescText.text = boostInfo[1];
		}
		else
		{
			UI_boosterDescObj.SetActive(false);	
		}


	}
	
	/// <summary>
	/// Handler for the unlock game event; it does the same as the public overload, plus a debug
	/// log.
	/// </summary>
	void OnUnlockPenguin(GameEvents.UnlockPenguinEvent unlockPenguinEvent) {
		Debug.Log("OnUnlockPenguin");
		penguinUnlockedFeedPostMenu.Activate();
		penguinUnlockedFeedPostMenu.SetPenguin(unlockPenguinEvent.penguinDescription);
	}
		
	public void OnUnlockPenguin(PenguinDescription penguinDescription) {
		penguinUnlockedFeedPostMenu.Activate();
		penguinUnlockedFeedPostMenu.SetPenguin(penguinDescription);
	}
		
	// called after PlayerSelectionScene.Start( )
	void Update ()
	{
	}
	
	/// <summary>
	/// Only a change of penguin updates animation, labels, saved state and the event; the arrow
	/// buttons and camera focus run even when the same penguin is reselected, which snaps the
	/// camera back after a short drag.
	/// </summary>
	public void SelectPenguin(GameObject newPenguin, bool instant) {
		if (newPenguin != targetPenguin) {
			if (m_customizationMenu.enabled) {
				m_customizationMenu.SetBuyButtonActive(false);
			}
			
			targetPenguin = newPenguin;
			SelectionPenguinController selectionPenguinController = targetPenguin.GetComponent<SelectionPenguinController>();
			
			// A random select animation plays once, and idle is queued to follow it.
			selectionPenguinController.PlayAnimation(penguinSelectAnimationNames[Utils.RandomUtils.RangeInt(0, penguinSelectAnimationNames.Length)]);
			selectionPenguinController.QueueAnimation("idle");
			
			PenguinDescription penguinDescription = selectionPenguinController.penguinDescription;
			if(penguinDescription.id >= 2090)
			{
				m_customizationMenu.m_img_bg.SetActive(false);
			}
			else
			{
				m_customizationMenu.m_img_bg.SetActive(true);
			}
			// The choice is kept on the local player for GetSelectedPenguin and in
			// last_character_id, which Start reads to restore the selection next time.
			MainController.instance.localPlayer.lastSelectedPenguin = penguinDescription;
			
			DataManager.Inst.PlayerData.login_data.last_character_id = penguinDescription.id;
			
			playMenu.SetSelectedPenguinDescription(penguinDescription);
			
			if (penguinSelectEvent != null) {
				penguinSelectEvent(penguinDescription);
			}
			selectionPenguinController.PlaySound();
			
			// The ability icon is hidden when the description gives no icon name.
			penguinName.text = penguinDescription.name;
			iconSprite.gameObject.SetActive(true);
			abilityName.text = penguinDescription.abillityText;
			iconSprite.spriteName = penguinDescription.abillityIconName;
			
			if ( iconSprite.spriteName == string.Empty )
			{
				iconSprite.gameObject.SetActive(false);
			}
			else
			{
				iconSprite.gameObject.SetActive(true);
			}
			iconSprite.MakePixelPerfect();

			// Show "NEW" mark on the top of penguin for certain penguin
			if ( penguinDescription.id == 2014 || penguinDescription.id >= 2090 )
			{
				this.m_item_newmark.SetActive( true );
			}
			else
			{
				this.m_item_newmark.SetActive( false );
			}
		}

		
		// At the last index the left buttons and left mark hide, and at index 0 the right ones
		// hide; with three penguins and index 1 both sides show.
		int targetIndex = GetTargetPenguinIndex();
		if (targetIndex >= penguins.Length - 1)
		{
			this.selectLeftInCostumBtnObj.SetActive( false );
			this.selectLeftBtnObj.SetActive( false );
			this.m_newmark_l.SetActive( false );
		}
		else
		{
			this.selectLeftInCostumBtnObj.SetActive( true );
			this.selectLeftBtnObj.SetActive( true );
			if ( DataManager.Inst.PlayerData.login_data.tip_char_left != string.Empty )
			{
		    	m_newmark_l.SetActive( true );
			}
			else
			{
				m_newmark_l.SetActive( false );
			}
		}

		if (targetIndex <= 0)
		{
			this.selectRightInCostumBtnObj.SetActive( false );
			this.selectRightBtnObj.SetActive( false );
			this.m_newmark_r.SetActive( false );
		}
		else
		{
			this.selectRightInCostumBtnObj.SetActive( true );
			this.selectRightBtnObj.SetActive( true );
			if ( DataManager.Inst.PlayerData.login_data.tip_char_right != string.Empty )
			{
    			m_newmark_r.SetActive( true );
			}
			else
			{
				m_newmark_r.SetActive( false );
			}
		}
		
		FocusCameraOnPenguin(targetPenguin, instant);
	}
	
	/// <summary>
	/// Reads the choice stored on the local player, not the selected object.
	/// </summary>
	public PenguinDescription GetSelectedPenguin()
	{
		return MainController.instance.localPlayer.lastSelectedPenguin;
	}
	
	/// <summary>
	/// Returns null while nothing is selected.
	/// </summary>
	public SelectionPenguinController GetSelectoinPenguinController()
	{
		if (targetPenguin != null)
			return targetPenguin.GetComponent<SelectionPenguinController>();
		else
			return null;
	}
	
	/// <summary>
	/// Reads the description from the selected object itself; targetPenguin must be set.
	/// </summary>
	private PenguinDescription GetSelectedPenguinDescription()
	{
		SelectionPenguinController selectionPenguinController = targetPenguin.GetComponent<SelectionPenguinController>();
		return selectionPenguinController.penguinDescription;
	}
	
	/// <summary>
	/// Only z changes; the camera keeps its x and y.
	/// </summary>
	void FocusCameraOnPenguin(GameObject penguin, bool instant) {
		Vector3 targetCameraFacingPosition = targetCamera.transform.position;
		targetCameraFacingPosition.z = penguin.transform.position.z;
		FocusCameraOnPosition(targetCameraFacingPosition, instant);
	}
	
	/// <summary>
	/// An instant move jumps there; otherwise any running camera tween is stopped and a 0.5-second
	/// tween starts, calling OnTweenToComplete on this object when it ends.
	/// </summary>
	void FocusCameraOnPosition(Vector3 targetPosition, bool instant) {
		if (instant) {
			targetCamera.transform.position = targetPosition;
		} else {
			iTween.Stop(targetCamera.gameObject);
			iTween.MoveTo(targetCamera.gameObject, iTween.Hash("x", targetPosition.x,
															   "y", targetPosition.y,
															   "z", targetPosition.z,
															   "time", .5,
															   "oncomplete", "OnTweenToComplete",
															   "oncompletetarget", this.gameObject));
		}
	}
	
	/// <summary>
	/// Clears the input lock set by the arrow methods once the camera arrives.
	/// </summary>
	void OnTweenToComplete()
	{
		isclick = false;
	}
	
	/// <summary>
	/// Linear scan by squared distance; on a tie the earlier penguin is kept. Needs at least one
	/// penguin.
	/// </summary>
	public GameObject GetClosestPenguin(Vector3 point) {
		GameObject closestPenguin = penguins[0];
		float closestDistanceSqr = (closestPenguin.transform.position - point).sqrMagnitude;
		
		for (int i = 1; i < penguins.Length; i++) {
			float newDistanceSqr = (penguins[i].transform.position - point).sqrMagnitude;
			if (newDistanceSqr < closestDistanceSqr) {
				closestPenguin = penguins[i];
				closestDistanceSqr = newDistanceSqr;	
			}
		}
		
		return closestPenguin;
	}
	/// <summary>
	/// Set by the arrow methods and cleared on tween completion; while set, arrows, drag and press
	/// are ignored.
	/// </summary>
	bool isclick = false;
	/// <summary>
	/// Steps to the next index, with no wrap past the end.
	/// </summary>
	public void SelectPenguinToTheRight() {
		if (isclick) return;
		if (targetPenguin != null) {
			int index = GetTargetPenguinIndex() + 1;
			if (index < penguins.Length) {
				SelectPenguin(penguins[index], false);
				isclick = true;
			}
		}
	}
	
	/// <summary>
	/// Steps to the previous index, with no wrap below zero.
	/// </summary>
	public void SelectPenguinToTheLeft() {
		if (isclick) return;
		if (targetPenguin != null) {
			int index = GetTargetPenguinIndex() - 1;
			if ( index >= 0) {
				SelectPenguin(penguins[index], false);
				isclick = true;
			}
		}
	}
	
	int GetTargetPenguinIndex() {
		return Utils.ArrayUtils.IndexOf(penguins, targetPenguin);
	}
		
	/// <summary>
	/// Locked means the penguin needs unlocking and the local player does not own it.
	/// </summary>
	public bool IsPenguinLocked(PenguinDescription penguinDescription)
	{
		return penguinDescription.RequiresUnlock() && !MainController.instance.localPlayer.OwnsItem(penguinDescription);
	}
	
	public bool IsSelectedPenguinLocked()
	{
		return IsPenguinLocked(GetSelectedPenguin());
	}
	
	public CustomizationMenu m_customizationMenu;
	public GameObject selectRightBtnObj;
	public GameObject selectLeftBtnObj;
	
	public GameObject selectRightInCostumBtnObj;
	public GameObject selectLeftInCostumBtnObj;
	
	/// <summary>
	/// Moves the camera's z by the world-space z difference between the previous and current mouse
	/// points, so the row follows the pointer; a step without mouse movement zeroes dragSpeed.
	/// </summary>
	public void OnDrag()
	{
		if (isclick) return;
		if (lastDragMousePosition != Input.mousePosition)
		{
			Vector3 newMousePosition = Input.mousePosition;
			
			Vector3 targetCameraPosition = targetCamera.transform.position;
			
			targetCameraPosition.z += GetMousePositionInWorld(lastDragMousePosition).z - GetMousePositionInWorld(newMousePosition).z;
			
			targetCamera.transform.position = targetCameraPosition;
			
			dragSpeed = newMousePosition - lastDragMousePosition;
			lastDragMousePosition = newMousePosition;
		}
		else
		{
			dragSpeed = Vector3.zero;
		}		
	}
	
	/// <summary>
	/// A press stops any camera tween and records the start point. On release the probe point is
	/// shifted half a spacing along z when the last step's x delta is 10 pixels or more in either
	/// direction, then the penguin nearest to it is selected; with spacing 4 and dragSpeed.x 12 the
	/// probe moves +2 on z.
	/// </summary>
	public void OnPress(bool isDown)
	{
		if (isclick) return;
		if (isDown)
		{
			iTween.Stop(targetCamera.gameObject);
			lastDragMousePosition = Input.mousePosition;
		}
		else
		{
			Vector3 cameraTargetPosition = targetCamera.transform.position;
			if (dragSpeed.x >= 10f)
			{
				cameraTargetPosition.z += penguinSpacing / 2f;
			}
			else if (dragSpeed.x <= -10f)
			{
				cameraTargetPosition.z -= penguinSpacing / 2f;
			}
			SelectPenguin(GetClosestPenguin(cameraTargetPosition), false);
		}
	}
	
	/// <summary>
	/// Projects the screen point at the distance of this object's collider bounds from the camera,
	/// so drag deltas are measured on that plane.
	/// </summary>
	Vector3 GetMousePositionInWorld(Vector3 mousePosition)
	{
		mousePosition.z = (collider.ClosestPointOnBounds(targetCamera.transform.position) - targetCamera.transform.position).magnitude;
		
		return targetCamera.ScreenToWorldPoint(mousePosition);
	}
	
	void OnApplicationPause(bool pause)
	{
	}
	
	/// <summary>
	/// Undoes the subscriptions made in Start.
	/// </summary>
	void OnDestroy()
	{
		MainController.instance.RemoveGameEventListener<GameEvents.UnlockPenguinEvent>(OnUnlockPenguin);
		UIEventListener.Get( m_SnowShopBtnUIObj ).onClick -= ShowBuySnowPopup ;
		UIEventListener.Get( m_FishShopBtnUIObj ).onClick -= ShowBuyFishPopup ;
	}
}
