/*
 * Drives the bottom buttons of the penguin selection screen. While enabled it follows the
 * PlayerSelectionScene's selected penguin through penguinSelectEvent. On each change,
 * RefreshBuyButton decides whether the play button or the buy button is shown and puts the
 * StartButton into trial or normal mode. Start must run before the OnEnable refresh, which is why
 * OnEnable checks the started flag. The 3D camera is turned on while the menu is active and off
 * when it is disabled.
 */
using UnityEngine;

public class PenguinSelectionMenu : PurchaseMenuBase {
    
    public BuyPenguinButton buyPenguinButton;
    public BuyPenguinCoinShopButton buyPenguinCoinShopButton;
    
    public GameObject playButton;
    public Camera camera3d;
    
    /// <summary>
    /// Only buyPenguinButton is in this array, so ShowBuyButton(playButton) hides it, while that
    /// method never hides the play button itself.
    /// </summary>
    private GameObject[] buyButtons;

    private PenguinDescription selectedPenguinDescription;
    private bool started = false;

    private PlayerSelectionScene _playerSelectionScene;

    private GameObject m_SnowShopBtnUIObj;
    private GameObject m_FishShopBtnUIObj;

    public void ShowBuySnowPopup(GameObject go)
    {
        Global.Inst.PopupMgr.ShowPopup(PopupType.SnowShop);
    }

    public void ShowBuyFishPopup(GameObject go)
    {
        Global.Inst.PopupMgr.ShowPopup(PopupType.FishShop);
    }



    void OnEnable () {
        // On the first enable Start has not run yet, so the refresh is left to Start; later
        // enables resync with the scene's current selection.
        if(started){
            RefreshBuyButton();
            camera3d.gameObject.SetActive( true);
            SetSelectedPenguinDescription(this.playerSelectionScene.GetSelectedPenguin());
        }
        this.playerSelectionScene.penguinSelectEvent += OnPenguinSelectEvent;
        // 코인샵 버튼은 PlayerSelectionScene.InitSceneUI 가 연결한다
    }
    
    void OnDisable() {
        if(camera3d != null && camera3d.gameObject != null){
            camera3d.gameObject.SetActive(false);
        }
        this.playerSelectionScene.penguinSelectEvent -= OnPenguinSelectEvent;
    }

    void Awake()
    {
        buyButtons = new GameObject[]{buyPenguinButton.gameObject};
        m_FishShopBtnUIObj = transform.FindChild("buyFishButton").gameObject;
        m_SnowShopBtnUIObj = transform.FindChild("buySnowButton").gameObject;
    }

    // Use this for initialization
    void Start () {
        if(selectedPenguinDescription == null){
            SetSelectedPenguinDescription(this.playerSelectionScene.GetSelectedPenguin());
        }
        
        if(camera3d == null){
            camera3d = Camera.main;
        }
        
        camera3d.gameObject.SetActive( true);
        started = true;
    }

    private void OnPenguinSelectEvent(PenguinDescription penguinDescription)
    {
        SetSelectedPenguinDescription(penguinDescription);
    }

    /// <summary>
    /// Looked up lazily on this object or its parents and cached for later calls.
    /// </summary>
    public PlayerSelectionScene playerSelectionScene{
        get
        {
            if(_playerSelectionScene == null)
            {
                _playerSelectionScene = Utils.GameObjectUtils.FindComponentInSelfAndParent<PlayerSelectionScene>(this.gameObject);
            }
            return _playerSelectionScene;
        }
    }
    
    public void SetSelectedPenguinDescription(PenguinDescription selectedPenguinDescription)
    {
        // Reference comparison: passing the already selected description skips the refresh.
        if(this.selectedPenguinDescription != selectedPenguinDescription){
            this.selectedPenguinDescription = selectedPenguinDescription;
            RefreshBuyButton();
        }
    }
    
    public void RefreshBuyButton()
    {
        trialCharacter trial = DataManager.Inst.PlayerData.login_data.m_trialCharacters;
        // Example: if the trial character's id matches the selected penguin and its remaining
        // count is 2, the penguin counts as a trial even while locked.
        bool isTrial = selectedPenguinDescription.id == trial.character_id && trial.count > 0;
        // A locked, non-trial penguin gets the buy button when purchasable; otherwise, and for
        // unlocked or trial penguins, the play button is shown.
        if(playerSelectionScene.IsPenguinLocked(selectedPenguinDescription) && !isTrial){
            playButton.SetActive(false);
            if(this.selectedPenguinDescription.IsPurchasable()){
                ShowBuyButton(buyPenguinButton.gameObject);
                buyPenguinButton.SetPenguinDescription(selectedPenguinDescription);
            }
            else{
                ShowBuyButton(playButton);
            }
        }
        else{
            ShowBuyButton(playButton);
        }
        StartButton startButton = playButton.GetComponent<StartButton>();
        // Trial mode is used only for a locked penguin in trial; an unlocked penguin with trial
        // uses left starts normally.
        if(isTrial && playerSelectionScene.IsPenguinLocked(selectedPenguinDescription)){
            startButton.SetTrial(selectedPenguinDescription);
        }
        else{
            startButton.SetNormal(selectedPenguinDescription);
        }
    }
    
    private void ShowBuyButton( GameObject buttonToShow)
    {
        foreach(GameObject button in buyButtons)
        {
            if(button != buttonToShow){
                button.SetActive(false);
            }
        }

        buttonToShow.SetActive(true);
    }

    public void OnPenguinUnlocked(PenguinDescription penguinDescription)
    {
        RefreshBuyButton();
    }
}
