/*
 * Runs one round of the runner: it keeps a short chain of track sections ahead of the player,
 * tracks the live score and counters, and ends the round with either an extra life or a result
 * upload. Restart resets the counters and the track, and must run before the per-frame code, which
 * assumes a current section and a level context. Update advances the section the player is on, and
 * LateUpdate prunes passed sections, adds new ones and recomputes the score. Death goes through
 * OnDying to an extra-life restart or to ShowGameOverMenu, which totals the score and posts it to
 * the server. A failed post can be retried from the same stored dictionary.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Upgrades;
using Upgrades.Descriptions;
using Powerups;

using Utils;


public class MainGame : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the live component, so other scripts reach the round through
    /// MainGame.instance.
    /// </summary>
    public static MainGame instance;

    public int playerLayer;
    public int ragdollLayer;
    public int noCollisionLayer;
    public MonsterController playerController;
    public Transform water;
    /// <summary>
    /// Horizontal length of track the generator tries to keep ahead of the player.
    /// CreateMissingTrackSections stops adding sections once this is reached.
    /// </summary>
    public int visibleTrackLength = 130;
    /// <summary>
    /// Upper bound on the number of sections held in activeTrackSections at once, whatever the
    /// visible length.
    /// </summary>
    public int maxSections = 16;
    public int startingTrackSectionDescriptionId = 200;
    public int landingTrackSectionDescriptionId = 201;
    public int maxEffectPoolObjects = 5;
    public int lifelineUpgradeDescriptionId = 308;
    public List<Item.BaseItem> itemsCollected = new List<Item.BaseItem>();

    public GameObject hudPanel;
    public GameObject gameOverPanel;
    public GameObject resumeCountDownPanel;
    public TutorialPanel tutorialPanel;
    public BigTextPanel bigTextPanel;
    public FeedPostMenu penguinUnlockedFeedPostMenu;
    public RankCompUI friendScoreMarker;
    public ExtraLifePopupMenu extraLifePopupMenu;
    public ChallengeMenu challengeMenu;
    public MysteryBoxMenu mysteryBoxMenu;
    public GameObject coinIcon;
    public GameObject pauseButton;


    public Camera uiCamera;

    public Utils.GameObjectPoolGroup effectPoolGroup;

    /// <summary>
    /// Ordered oldest to newest, and each entry links to the next through nextTrackSection. Pruning
    /// removes from the front, and new sections are appended at the back.
    /// </summary>
    public List<TrackSections.TrackSection> activeTrackSections;
    public TrackSections.TrackSection currentTrackSection;

    public FishPickupGenerator fishPickupGenerator;
    public TrackGenerator trackGenerator;
    public LevelContext levelContext;
    public int ballMultiplier = 1;

    /// <summary>
    /// Passed to GetUpgrade when the end-of-round bonus percent is looked up.
    /// </summary>
    private int multiplyBonusUpgradeComponent = 3000;


    private bool _gamePaused = false;
    private float gamePausedTimeScale;

    /// <summary>
    /// Non-null only while the tutorial runs. IsInTutorial relies on this, and GetRemoveTrackCount
    /// uses it to keep the tutorial section from being pruned.
    /// </summary>
    public TrackSections.TrackSection currentTutorialTrackSection;
    /// <summary>
    /// Where RestartTutorial puts the player back. StartTutorial computes it from the distance
    /// already travelled into the tutorial section.
    /// </summary>
    public UnityEngine.Vector3 tutorialRestartPosition;

    // <Score>
    public int _tokens;
    private int _fishCount = 0;
    private int _fishScore = 0;
    private float _ingameScore = 0;
    private int _objectPoint = 0;
    public int ballPoint;
    public int ballCount;
    public int ComboPoint;
    public int overtakeFriendCount;
    public int bonusScore;

    /// <summary>
    /// Shadow copies of the guarded counters, each stored with the m_RandomNumber2 offset instead
    /// of m_RandomNumber. A setter flags a mismatch when the two copies stop decoding to the same
    /// value.
    /// </summary>
    private int _fishCount2 = 0;
    private int _score_octopus_count2 = 0;
    private int _score_destroy_count2 = 0;
    private int _scorePenguinSaved2 = 0;
    private int _tokens2 = 0;
    private int _totalScore = 0;

    private int _maximumScore = 0;

    private int _score_octopus_count = 0;
    private int _score_destroy_count = 0;
    private int _scorePenguinSaved = 0;
    private int _extraLifeUsed = 0;

    public float prevHighScore = 0;

    public int extraLifeUsed
    {
        get
        {
            return _extraLifeUsed;
        }
    }
    public float ingameScore
    {
        get
        {
            return _ingameScore;
        }
        set
        {
            _ingameScore = value;
            // The event fires on every assignment, even when the value is unchanged. LateUpdate
            // assigns this every playing frame.
            if (ingameScoreUpdated != null)
            {
                ingameScoreUpdated(_ingameScore);
            }
        }
    }
    public int maximumScore
    {
        get
        {
            return _maximumScore;
        }
        set
        {
            // Unlike ingameScore, the event fires only when the value actually changes.
            if (_maximumScore != value)
            {
                _maximumScore = value;
                if (maximumScoreUpdated != null)
                {
                    maximumScoreUpdated(_maximumScore);
                }
            }
        }
    }
    public int totalScore
    {
        get
        {
            return _totalScore;
        }
        set
        {
            _totalScore = value;
        }
    }
    public int objectPoint
    {
        get
        {
            return _objectPoint;
        }
        set
        {
            _objectPoint = value;
        }
    }
    public float distance
    {
        get
        {
            return levelContext.distanceTravelled;
        }
    }

    private int m_RandomNumber = 0;
    public FriendData m_curTraceFriend = null;
    public FriendData m_curCatchFriend = null;
    private int m_RandomNumber2 = 0;

    /// <summary>
    /// Stored as value + m_RandomNumber. With m_RandomNumber = 500000 and 3 tokens, _tokens holds
    /// 500003 and the getter returns 3.
    /// </summary>
    public int tokens
    {
        get
        {
            return _tokens - m_RandomNumber;
        }
        set
        {
            // Writing 0 skips the comparison. This is why Restart can re-randomize both offsets
            // and then zero the counters without raising a mismatch.
            if (value != 0 && _tokens - m_RandomNumber != _tokens2 - m_RandomNumber2)
            {
                m_Cracked = 999;
            }
            // Both copies are rewritten with the new value, so a single earlier mismatch is only
            // recorded in m_Cracked and not carried forward.
            _tokens2 = value + m_RandomNumber2;
            _tokens = value + m_RandomNumber;
            if (tokenCountUpdated != null)
            {
                tokenCountUpdated(_tokens - m_RandomNumber);
            }
        }
    }
    public int score_octopus_count
    {
        get
        {            
            return _score_octopus_count - m_RandomNumber;
        }
        set
        {
            if (value != 0 && _score_octopus_count - m_RandomNumber != _score_octopus_count2 - m_RandomNumber2)
            {
                // Each guarded counter writes its own code into m_Cracked. The value sent to the
                // server therefore shows which counter last disagreed.
                m_Cracked = 666;
            }
            
            _score_octopus_count2 = value + m_RandomNumber2;
            _score_octopus_count = value + m_RandomNumber;

            // Floating text appears only for non-zero writes, so the zeroing in Restart shows
            // nothing.
            if (value != 0 && EffetText != null)
            {
                EffetText.Add("+50", new Color(1f, 0.39f, 0.83f), 0.1f);
            }
        }
    }
    public int score_destroy_count
    {
        get
        {            
            return _score_destroy_count - m_RandomNumber;
        }
        set
        {
            if (value != 0 && _score_destroy_count - m_RandomNumber != _score_destroy_count2 - m_RandomNumber2)
            {
                m_Cracked = 555;
            }

            _score_destroy_count2 = value + m_RandomNumber2;
            _score_destroy_count = value + m_RandomNumber;

            if (value != 0 && EffetText != null)
            {
                EffetText.Add("+50", new Color(0.22f, 0.87f, 0.75f), 0.1f);
            }
        }
    }
    public int scorePenguinSaved
    {
        get
        {            
            return _scorePenguinSaved - m_RandomNumber;
        }
        set
        {
            if (value != 0 && _scorePenguinSaved - m_RandomNumber != _scorePenguinSaved2 - m_RandomNumber2)
            {
                m_Cracked = 444;
            }

            _scorePenguinSaved2 = value + m_RandomNumber2;
            _scorePenguinSaved = value + m_RandomNumber;

            if (value != 0 && EffetText != null)
            {
                EffetText.Add("+100", new Color(0.3f, 0.65f, 1f), 0.1f);
            }
        }
    }

    public int fishCount
    {
        get
        {
            return _fishCount - m_RandomNumber;
        }
        set
        {
            if (value != 0 && _fishCount - m_RandomNumber != _fishCount2 - m_RandomNumber2)
            {
                m_Cracked = 333;
            }

            _fishCount = value + m_RandomNumber;
            _fishCount2 = value + m_RandomNumber2;

            // Listeners receive the decoded count, never the offset value.
            if (fishCountUpdated != null)
            {
                fishCountUpdated(_fishCount - m_RandomNumber);
            }
        }
    }
    /// <summary>
    /// Stored plainly and not guarded. It is only derived from fishCount at game over.
    /// </summary>
    public int fishScore
    {
        get
        {
            return _fishScore;
        }
        set
        {
            _fishScore = value;
            if (fishScoreUpdated != null)
            {
                fishScoreUpdated(_fishScore);
            }
        }
    }

    public PauseMenu pauseMenu;

    // </Score>

    private const string MSG_CONFIRM_RELOAD = "다시 시도 하시겠습니까?";

    /// <summary>
    /// Stays 200 unless a guarded counter setter finds its two copies disagreeing. It is sent as
    /// "cracked" with the round results.
    /// </summary>
    private int m_Cracked = 200;
    /// <summary>
    /// Ids of the powerups chosen before the round, copied in Restart before preselectedPowerups is
    /// cleared, and sent as "item_ids".
    /// </summary>
    private int[] useItems;
    /// <summary>
    /// Holds the last result payload. It is kept after a failed send so ReloadConfirmDele can post
    /// the same data again, and it is cleared only when a new game over begins.
    /// </summary>
    private Dictionary<string, object> ResDict = new Dictionary<string, object>();

    /// <summary>
    /// Static, so it outlives this scene and is filled before the round starts. Restart reads it
    /// for the tutorial check and the item ids, then empties it.
    /// </summary>
    public static List<PowerupDescription> preselectedPowerups = new List<PowerupDescription>();
    public event System.Action<int> fishCountUpdated;
    public event System.Action<int> fishScoreUpdated;
    public event System.Action<int> tokenCountUpdated;
    public event System.Action<float> ingameScoreUpdated;
    public event System.Action<int> maximumScoreUpdated;
    public HUDText EffetText;

    public EndScoreState curEndScoreState = EndScoreState.ES_NORMAL;

    /// <summary>
    /// The effect pool is created here, before Start or any other script can borrow effects from
    /// it.
    /// </summary>
    public void Awake()
    {
        MainGame.instance = this;
        effectPoolGroup = new Utils.GameObjectPoolGroup(maxEffectPoolObjects);

        InitSceneUI();
        Global.Inst.LoadingUI.Show(false);
    }
    private AchievementNotification achievementNotification;

    private void InitSceneUI()
    {
        UIEventListener.Get(pauseButton).onClick += this.ShowSettingPopup;
        this.achievementNotification = GetComponentsInChildren<AchievementNotification>(true)[0];
        this.achievementNotification.LatedStart();
    }
    /// <summary>
    /// Opening the pause menu also sets gamePaused, which freezes Time.timeScale until the game is
    /// resumed.
    /// </summary>
    public void ShowSettingPopup(GameObject go)
    {
        pauseMenu.Activate();
        MainGame.instance.gamePaused = true;
    }
    public void Start()
    {
        // The skybox and fog colour are replaced only when the player's setup data asks for a
        // change.
        if (DataManager.Inst.PlayerData.setup_data.ChangeSkybox())
        {
            RenderSettings.skybox = DataManager.Inst.PlayerData.setup_data.GetSkybox();
            RenderSettings.fogColor = DataManager.Inst.PlayerData.setup_data.GetSkyboxFogColor();
        }

        this.uiCamera = this.GetComponentInChildren<UICamera>().GetComponent<Camera>();
        // Guest players never register for unlock events.
        if (!MainController.instance.isGuestLogin)
        {
            MainController.instance.AddGameEventListener<GameEvents.UnlockPenguinEvent>(this.OnPenguinUnlocked);
        }
        this.trackGenerator = new TrackGenerator();
        this.fishPickupGenerator = new FishPickupGenerator();
        MainController.instance.SetGlobaAudioListenerFollowTarget(this.playerController.cachedTransform);

        // Requests every prefab named by every track section description once, before the first
        // Restart. The returned objects are not kept.
        foreach (TrackSections.TrackSectionDescription description in TrackGenerator.trackSectionDescriptions)
        {
            string[] gameObjectPrefabNames = description.GetGameObjectPrefabNames();
            if (gameObjectPrefabNames != null)
            {
                foreach (string gameObjectPrefabName in gameObjectPrefabNames)
                {
                    if (gameObjectPrefabName != null)
                    {
                        GameObjectDatabase.instance.GetGameObject(gameObjectPrefabName);
                    }
                }
            }
        }
        this.Restart();
        if (!MainController.instance.isGuestLogin)
        {
            GameEvents.GameStartEvent.Dispatch(MainController.instance.gameEventDispatcher);
        }

        AnalyticManager.LogScreen("Main Game Screen");
    }

    /// <summary>
    /// Returns the first preselected powerup whose description is of type T, or null. It is only
    /// meaningful before Restart clears the list.
    /// </summary>
    public PowerupDescription FindItemWithDescriptionType<T>() where T : PowerupDescription
    {
        foreach (PowerupDescription powerup in preselectedPowerups)
        {
            if (powerup is T)
            {
                return powerup;
            }
        }
        return null;
    }

    /// <summary>
    /// Call order matters. The counters are reset after their offsets change, and the track is
    /// rebuilt with the new level context. The current section is set before StartTutorial reads
    /// it, and the player is placed before the level context takes its starting position.
    /// </summary>
    public void Restart()
    {
        curEndScoreState = EndScoreState.ES_NORMAL;

        // <score>
        m_RandomNumber = Random.Range(111111, 999999);
        // The shadow offset is shifted by a further random amount instead of being replaced. Both
        // offsets still change on every restart.
        m_RandomNumber2 -= Random.Range(111111, 999999);

        fishCount = 0;

        ingameScore = 0;
        totalScore = 0;
        objectPoint = 0;

        tokens = 0;

        ballCount = 0;
        ballPoint = 0;
        ballMultiplier = 1;

        ComboPoint = 0;
        overtakeFriendCount = 0;

        // Guests keep the previous high score values, because nothing is loaded from player data
        // for them.
        if (!MainController.instance.isGuestLogin)
        {
            prevHighScore = DataManager.Inst.PlayerData.user_data.highscore_tour;
            maximumScore = DataManager.Inst.PlayerData.user_data.highscore_total;
        }

        scorePenguinSaved = 0;
        score_octopus_count = 0;
        score_destroy_count = 0;
        // </score>

        this.levelContext = new LevelContext(this, 0.0f);
        _extraLifeUsed = 0;
        itemsCollected.Clear();

        // The getter returns the first enabled behaviour on the main camera, and this disables it.
        // The second read below then finds the next enabled one, or none, in which case the start
        // cinematic camera is switched on.
        CameraBehaviour cameraBehaviour = this.cameraBehaviour;
        if (cameraBehaviour != null)
        {
            cameraBehaviour.enabled = false;
        }

        this.effectPoolGroup.Clear();
        this.fishPickupGenerator.Reset();

        // The tutorial is skipped for guests, and also when a rocket powerup was chosen for this
        // round.
        bool showTutorial = DataManager.Inst.ConfigData.ShowTutorial;
        if (!MainController.instance.isGuestLogin)
        {
            if (showTutorial)
            {
                PowerupDescription p = FindItemWithDescriptionType<RocketPowerupDescription>();
                if (p != null)
                {
                    showTutorial = false;
                }
            }
        }
        else
        {
            showTutorial = false;
        }
        this.ResetTrackSections(showTutorial);
        this.SetCurrentTrackSection(this.activeTrackSections[0]);
        // StartTutorial runs with empty text only to record the tutorial section and its restart
        // point, and the panel it opens is hidden again at once.
        if (showTutorial)
        {
            AnalyticManager.LogEvent("StartTutorial");
            this.tutorialSectionIndex = 0;
            this.StartTutorial(string.Empty, null);
            HideTutorialUI();
        }

        this.FadeFromBlack();

        this.playerController.Restart();

        this.levelContext.ResetPlayerPositionOnTrackPath(this.playerController.cachedTransform.position);

        cameraBehaviour = this.cameraBehaviour;
        if (cameraBehaviour == null)
        {
            this.SetCameraBehaviour<StartCinematicCam>();
        }

        DebugUtils.Log("preselectedPowerups :" + preselectedPowerups.Count);
        // The ids must be copied before the Clear below, because the list is the only source of
        // the chosen powerups.
        useItems = new int[preselectedPowerups.Count];
        for (int i = 0; i < preselectedPowerups.Count; ++i)
        {
            useItems[i] = preselectedPowerups[i].id;
        }

        preselectedPowerups.Clear();

        this.friendScoreMarker.UpdateVisibility();

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public void FadeFromBlack()
    {
        CameraUtils.FadeCamera(0.5f);
    }

    /// <summary>
    /// Always begins with the start section. Tutorial sections are only queued in the generator
    /// here, and CreateMissingTrackSections then builds at most one further section. LateUpdate
    /// adds the rest frame by frame.
    /// </summary>
    private void ResetTrackSections(bool startTutorial)
    {
        this.DestroyActiveTrackSections();
        this.activeTrackSections = new List<TrackSections.TrackSection>();
        this.AddNextActiveTrackSection(this.CreateStartTrackSection());
        if (startTutorial)
        {
            this.CreateTutorialTrackSections();
        }
        this.CreateMissingTrackSections();
    }

    /// <summary>
    /// Queues the section description named by each tutorial description, in database order, so the
    /// generator emits them next, ahead of any random sections.
    /// </summary>
    private void CreateTutorialTrackSections()
    {
        List<TutorialDescription> tutorialDescriptions = DescriptionDatabase.FindDescriptions<TutorialDescription>();
        for (int i = 0; i < tutorialDescriptions.Count; ++i)
        {
            TrackSections.TrackSectionDescription trackSectionDescription = DescriptionDatabase.FindDescription(tutorialDescriptions[i].trackSectionId) as TrackSections.TrackSectionDescription;
            this.trackGenerator.nextTrackSectionDescriptions.Add(trackSectionDescription);
        }
    }

    private TrackSections.TrackSection CreateStartTrackSection()
    {
        TrackSections.TrackSectionDescription description = DescriptionDatabase.FindDescription(this.startingTrackSectionDescriptionId) as TrackSections.TrackSectionDescription;
        return this.trackGenerator.generateNextTrackSection(description, this.levelContext);
    }

    private TrackSections.TrackSection CreateLandingTrackSection()
    {
        TrackSections.TrackSectionDescription description = DescriptionDatabase.FindDescription(this.landingTrackSectionDescriptionId) as TrackSections.TrackSectionDescription;
        return this.trackGenerator.generateNextTrackSection(description, this.levelContext);
    }

    /// <summary>
    /// Sets the list to null after destroying its sections, so calling this twice does nothing the
    /// second time.
    /// </summary>
    private void DestroyActiveTrackSections()
    {
        if (this.activeTrackSections != null)
        {
            foreach (TrackSections.TrackSection trackSection in this.activeTrackSections)
            {
                trackSection.Destroy();
            }
            this.activeTrackSections = null;
        }
    }

    /// <summary>
    /// Walks backward from the section before the current one, or before the tutorial section while
    /// the tutorial runs. The first section whose end lies more than 15 units horizontally from the
    /// player marks the cut, and it and everything before it are removed. For example, with the
    /// current index 3, section 2 ending 10 units away and section 1 ending 20 units away, the
    /// result is 2, so sections 0 and 1 are dropped. If the index is 0 or not found, the result is
    /// 0.
    /// </summary>
    private int GetRemoveTrackCount()
    {
        int index;
        if (this.currentTutorialTrackSection != null)
        {
            index = this.activeTrackSections.IndexOf(this.currentTutorialTrackSection);
        }
        else
        {
            index = this.activeTrackSections.IndexOf(this.currentTrackSection);
        }
        for (int i = index - 1; i >= 0; --i)
        {
            TrackSections.TrackSection trackSection = this.activeTrackSections[i];
            if (this.TrackSectionEndPointHorizontalDistanceToPoint(trackSection, this.playerController.cachedTransform.position) > 15.0f)
            {
                return i + 1;
            }
        }
        return 0;
    }

    private void RemoveActiveTracks(int count)
    {
        if (count > 0)
        {
            for (int i = 0; i < count; ++i)
            {
                this.activeTrackSections[i].Destroy();
            }
            // The sections are destroyed first and then removed from the list in one call, so the
            // indices used in the loop stay valid.
            this.activeTrackSections.RemoveRange(0, count);
        }
    }

    /// <summary>
    /// Height is ignored, so a drop or climb does not delay pruning.
    /// </summary>
    private float TrackSectionEndPointHorizontalDistanceToPoint(TrackSections.TrackSection trackSection, Vector3 point)
    {
        Vector3 delta = trackSection.endPoint.position - point;
        delta.y = 0.0f;
        return delta.magnitude;
    }

    /// <summary>
    /// Adds the horizontal distance from the player's closest point on the current path to that
    /// section's end, plus the full horizontal length of every later section. With no current
    /// section, as during Restart, all sections are summed.
    /// </summary>
    private float GetVisibleTrackSectionHorizontalLength()
    {
        float visibleLength = 0.0f;
        if (this.currentTrackSection != null)
        {
            int currentTrackSectionIndex = this.activeTrackSections.IndexOf(this.currentTrackSection);
            Vector3 currentTrackSectionToPlayer = this.currentTrackSection.endPoint.position - this.currentTrackSection.GetClosestPointOnPathFromPoint(this.playerController.cachedTransform.position);
            currentTrackSectionToPlayer.y = 0.0f;
            visibleLength += currentTrackSectionToPlayer.magnitude;
            for (int i = currentTrackSectionIndex + 1; i < this.activeTrackSections.Count; i++)
            {
                visibleLength += this.activeTrackSections[i].GetHorizontalLength();
            }
        }
        else
        {
            for (int i = 0; i < this.activeTrackSections.Count; ++i)
            {
                visibleLength += this.activeTrackSections[i].GetHorizontalLength();
            }
        }
        return visibleLength;
    }

    private void CreateMissingTrackSections()
    {
        // The counter limits each call to one new section. Track grows by at most one section per
        // frame, even when far below visibleTrackLength.
        int count = 1;
        float visibleLength = this.GetVisibleTrackSectionHorizontalLength();
        while (visibleLength < this.visibleTrackLength && this.activeTrackSections.Count < this.maxSections && count-- > 0)
        {
            TrackSections.TrackSection newTrackSection = this.trackGenerator.generateNextTrackSection(this.levelContext);
            this.AddNextActiveTrackSection(newTrackSection);
            visibleLength += newTrackSection.GetHorizontalLength();
        }
    }

    /// <summary>
    /// Links the new section after the last one and gives it the running path total. A previous
    /// section starting at 100 with length 40 makes the new one start at 140, and distance-based
    /// positioning relies on these totals.
    /// </summary>
    private void AddNextActiveTrackSection(TrackSections.TrackSection newTrackSection)
    {
        if (this.activeTrackSections.Count > 0)
        {
            TrackSections.TrackSection previousTrackSection = this.activeTrackSections[this.activeTrackSections.Count - 1];
            previousTrackSection.nextTrackSection = newTrackSection;
            newTrackSection.totalPreviousPathLength = previousTrackSection.totalPreviousPathLength + previousTrackSection.GetPathLength();
        }
        this.activeTrackSections.Add(newTrackSection);
        this.levelContext.AddTrackSectionDescriptionToHistory(newTrackSection);
    }

    /// <summary>
    /// IndexOf returns -1 for a section not in the list, so such a section always counts as before
    /// the current one.
    /// </summary>
    private bool IsTrackSectionBeforeCurrentTrackSection(TrackSections.TrackSection trackSection)
    {
        return this.activeTrackSections.IndexOf(trackSection) < this.activeTrackSections.IndexOf(this.currentTrackSection);
    }

    public float GetWaterY()
    {
        return this.water.position.y;
    }

    /// <summary>
    /// Effects are borrowed from the pool, not instantiated, so they must go back to it instead of
    /// being destroyed.
    /// </summary>
    public GameObject InstantiateEffectGameObject(string name)
    {
        return this.effectPoolGroup.BorrowGameObject(name);
    }

    public GameObject InstantiateEffectGameObject(GameObject effect)
    {
        return this.effectPoolGroup.BorrowGameObject(effect);
    }

    public GameObjectPool GetEffectPool(GameObject effect)
    {
        return this.effectPoolGroup.GetPool(effect);
    }

    /// <summary>
    /// Runs the round's end. The payload is cleared first so a retry never mixes rounds, and
    /// components on this object get OnGameOver before the delay. Guests get a local total and the
    /// panel at once. Other players wait for the server reply in EndPlayingCallBack before the
    /// panel shows.
    /// </summary>
    IEnumerator ShowGameOverMenu(float delay)
    {
        ResDict.Clear();

        SendMessage("OnGameOver");

        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }

        if (MainController.instance.isGuestLogin)
        {
            // With 2 penguins saved, 3 octopus hits and 1 destroy, this gives 100 + 30 + 10 = 140.
            // The guest total itself is only the floored in-game score plus the raw fish count.
            objectPoint = scorePenguinSaved * 50 + score_octopus_count * 10 + score_destroy_count * 10;

            int ingameScoreToint = Mathf.FloorToInt(ingameScore);
            fishScore = fishCount;

            totalScore = ingameScoreToint + fishScore;

            gameOverPanel.SetActive(true);
            hudPanel.SetActive(false);
        }
        else
        {
            Global.Inst.LoadingUI.Show(true);

            // The result is truncated to an int, so 37 fish with a multiplier of 1.5 give 55.
            fishScore = (int)(fishCount * playerController.fishbonusMultiply);

            Upgrades.Upgrade multiplyBonusUpgrade = MainController.instance.localPlayer.GetUpgrade(multiplyBonusUpgradeComponent);
            MultiplyBonusUpgradeComponent multiPowerupUpgrade = multiplyBonusUpgrade.GetLatestAppearingUpgradeComponent<MultiplyBonusUpgradeComponent>();

            objectPoint = scorePenguinSaved * 100 + score_octopus_count * 50 + score_destroy_count * 50;

            // Repeats the LateUpdate formula so the final score includes any pickups made after
            // the last playing frame.
            ingameScore = levelContext.distanceTravelled + objectPoint;
            int ingameScoreToint = Mathf.FloorToInt(ingameScore);

            // The multipliers are in thousandths, and 1000 is subtracted so only the excess counts
            // as bonus. With 1000 in-game, 200 fish score, a multiplier of 1.1 and a percent of
            // 50, the bonus is 1200 × (1100 + 50 − 1000) / 1000 = 180, and totalScore is 1380.
            bonusScore = (int)((ingameScoreToint + fishScore) * (playerController.scorebonusMultiply * 1000d + (multiPowerupUpgrade == null ? 0 : multiPowerupUpgrade.multiplePercent) - 1000d) / 1000d);
            totalScore = ingameScoreToint + fishScore + bonusScore;

            // <send EndPlayingInfo>
            ResDict.Add("character_id", MainController.instance.localPlayer.lastSelectedPenguin.id);
            ResDict.Add("total_score", totalScore);
            ResDict.Add("fish_score", fishScore);
            ResDict.Add("ingame_score", ingameScoreToint);
            ResDict.Add("bonus_score", bonusScore);
            ResDict.Add("distance", Mathf.FloorToInt(levelContext.distanceTravelled));
            ResDict.Add("object_point", objectPoint);
            ResDict.Add("fish_count", fishCount);

            // Multipliers are sent as integer thousandths, so 1.25 becomes 1250.
            ResDict.Add("char_multi", (int)(playerController.scorebonusMultiply * 1000d));
            ResDict.Add("upgrade_multi", (multiPowerupUpgrade == null ? 0 : multiPowerupUpgrade.multiplePercent));
            ResDict.Add("fish_multi", (int)(playerController.fishbonusMultiply * 1000d));
            ResDict.Add("rescue_count", scorePenguinSaved);
            ResDict.Add("octopus_count", score_octopus_count);
            ResDict.Add("destroy_count", score_destroy_count);
            ResDict.Add("walk_speed", (int)(playerController.walkSpeed * 1000));
            ResDict.Add("cracked", m_Cracked);

            ResDict.Add("item_ids", useItems);
            ResDict.Add("revival", _extraLifeUsed);
            ResDict.Add("track", MainGame.instance.currentTrackSection.trackSectionDescription.id);

            ResDict.Add("ball_point", ballPoint);
            ResDict.Add("ball_count", ballCount);
            ResDict.Add("combo_point", ComboPoint);
            ResDict.Add("token", tokens);

            if (MainController.instance.localPlayer.lastSelectedPenguin.id == DataManager.Inst.PlayerData.login_data.m_trialCharacters.character_id &&
                DataManager.Inst.PlayerData.login_data.m_trialCharacters.count > 0)
            {
                ResDict.Add("trial", MainController.instance.localPlayer.isTrial);
            }
            else
            {
                ResDict.Add("trial", MainController.instance.localPlayer.isTrial);
            }

            // Fixed values are chosen by comparing the selected boost item id with two specific
            // ids.
            ResDict.Add("boost_multi", (playerController.Boostid == 9012) ? 15 : 0);
            ResDict.Add("fish_boost", (playerController.Boostid == 9007) ? 30 : 0);
            ResDict.Add("boost_item_id", playerController.Boostid);

            ResDict.Add("gp_tk", FishPickupGenerator.TokenFrequency);
            ResDict.Add("gp_ws", playerController.walkSpeed);
            ResDict.Add("gp_mws", playerController.maxWalkSpeed);
            ResDict.Add("gp_wsis", playerController.walkSpeedIncreaseSpeed);
            // </send EndPlayingInfo>

            // <send overtake info>
            overtakeFriendCount = DataManager.Inst.PlayerData.OvertakeFriendScoreCount();
            ResDict.Add("overtake_count", overtakeFriendCount);
            // </send overtake info>

            DataManager.Inst.PlayerData.login_data.last_character_id = MainController.instance.localPlayer.lastSelectedPenguin.id;
            // From here the loading overlay stays up until EndPlayingCallBack runs.
            Global.Inst.NetworkMgr.EndPlaying(DataManager.Inst.PlayerData.ID, ResDict, this.EndPlayingCallBack);
        }
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    /// <summary>
    /// A result code of 0 is success. It fires the game-over events, reports the new scores and
    /// shows the panel. Any other code starts the error-and-retry popup chain.
    /// </summary>
    public void EndPlayingCallBack(EndPlayingCBData cbData)
    {
        Global.Inst.LoadingUI.Show(false);

        if (cbData.Result.Code == 0)
        {
            DebugUtils.Log("EndPlayingCallBack Success " + this.overtakeFriendCount);

            GameEvents.OvertakeFriendScoreEvent.Dispatch(MainController.instance.gameEventDispatcher, null);
            GameEvents.GameOverEvent.Dispatch(MainController.instance.gameEventDispatcher, this.levelContext.distanceTravelled, this.fishCount, this.scorePenguinSaved);

            MainController.instance.localPlayer.ReportNewScore(totalScore);
            MainController.instance.localPlayer.ReportNewPenguinSavedScore(scorePenguinSaved);

            gameOverPanel.SetActive(true);
            hudPanel.SetActive(false);

            // 이번 판의 토큰은 이번 주 도전에 더해 도전 메뉴에 보여 준다
            WeeklyChallenge weeklyChallenge = WeeklyChallengeDatabase.UpdateWeeklyChallenge(MainController.instance.localPlayer);
            if (weeklyChallenge != null && this.tokens > 0)
            {
                this.challengeMenu.ShowActiveWeeklyChallenge(weeklyChallenge, this.tokens);
            }

            // 친구를 앞질렀거나 최고 기록을 넘었으면 자랑하기 창을 연다
            if (DataManager.Inst.PlayerData.IsMyScoreUp() != null)
            {
                curEndScoreState = EndScoreState.ES_RANKUP;
            }
            else if (totalScore > prevHighScore)
            {
                curEndScoreState = EndScoreState.ES_SCOREUP;
            }
            if (curEndScoreState != EndScoreState.ES_NORMAL)
            {
                Global.Inst.PopupMgr.ShowPopup(PopupType.Brag);
            }

        }
        else
        {
            this.ProcessServerError(cbData.Result.Message);
        }

        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    /// <summary>
    /// The server's own message is shown first. Closing it leads to the retry question.
    /// </summary>
    private void ProcessServerError(string errorMsg)
    {
        AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
        popup.SetMessageText(errorMsg);
        popup.SetDelegate(this.ProcessServerErrorDele);
    }

    private void ProcessServerErrorDele()
    {
        ConfirmPopup comfpopup = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
        comfpopup.SetMessageText(MSG_CONFIRM_RELOAD);
        comfpopup.SetDelegate(this.ReloadConfirmDele);
    }

    /// <summary>
    /// A yes resends the stored payload unchanged through the same callback, so a retry can fail
    /// and prompt again any number of times. A no leaves the round for the main menu without a
    /// result.
    /// </summary>
    private void ReloadConfirmDele(bool reload)
    {
        if (reload)
        {
            Global.Inst.LoadingUI.Show(true);
            if (this.ResDict != null)
            {
                Global.Inst.NetworkMgr.EndPlaying(DataManager.Inst.PlayerData.ID, this.ResDict, this.EndPlayingCallBack);
            }
            else
            {
                Debug.LogError("not exist res data");
            }
        }
        else
        {

            Global.Inst.LoadingUI.Show(false);
            MainController.instance.SetRootScene("Scenes/MainMenuScene");
        }
    }

    /// <summary>
    /// While paused, sections get no updates. The current section advances only while the player is
    /// alive.
    /// </summary>
    public void Update()
    {
        if (this.gamePaused)
        {
            return;
        }

        for (int i = 0, count = this.activeTrackSections.Count; i < count; ++i)
        {
            this.activeTrackSections[i].Update();
        }
        if (this.IsGamePlaying())
        {
            this.UpdateCurrentTrackSection();
        }
    }

    /// <summary>
    /// Runs after movement, so pruning, extension and scoring use this frame's player position. The
    /// score is the distance plus weighted counters: 512.4 distance with 1 saved penguin and 2
    /// octopus hits gives 512.4 + 100 + 100 = 712.4.
    /// </summary>
    public void LateUpdate()
    {
        if (this.IsGamePlaying())
        {
            levelContext.SetNewPlayerPosition(playerController.cachedTransform.position);
            RemoveActiveTracks(GetRemoveTrackCount());
            CreateMissingTrackSections();
            objectPoint = scorePenguinSaved * 100 + score_octopus_count * 50 + score_destroy_count * 50;
            ingameScore = levelContext.distanceTravelled + objectPoint;
        }
    }

    /// <summary>
    /// Guests always end at once. Otherwise an owned extra-life powerup is used first. Without one,
    /// the popup is offered while four or fewer lives have been used in total, so with 3 used it
    /// still appears, and from 4 on the round ends.
    /// </summary>
    public void OnDying()
    {
        this.bigTextPanel.gameObject.SetActive(false);

        if (MainController.instance.isGuestLogin)
        {
            StartCoroutine(ShowGameOverMenu(1.0f));
        }
        else
        {
            if (playerController.isExtraLifePowerup > 0)
            {
                _extraLifeUsed++;
                StartCoroutine(RestartWithExtraLife(1.5f, "Powerup/ExtraLifeAnimation"));

                playerController.isExtraLifePowerup--;
            }
            else if (_extraLifeUsed > 3)
            {
                StartCoroutine(ShowGameOverMenu(1.0f));
            }
            else
            {
                StartCoroutine(ShowExtraLifePopupMenu());
            }
        }
    }

    /// <summary>
    /// True only when the lifeline upgrade has a distance component and the player has not gone
    /// past that distance.
    /// </summary>
    private bool HasValidLifeLine()
    {
        Upgrades.Upgrade lifelineUpgrade = MainController.instance.localPlayer.GetUpgrade(this.lifelineUpgradeDescriptionId);
        if (lifelineUpgrade != null)
        {
            DistanceUpgradeComponent lifelineComponent = lifelineUpgrade.GetLatestAppearingUpgradeComponent<DistanceUpgradeComponent>();
            if (lifelineComponent != null && this.levelContext.distanceTravelled <= lifelineComponent.distance)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The popup appears two seconds after death, and the HUD is hidden while it is open.
    /// </summary>
    private IEnumerator ShowExtraLifePopupMenu()
    {
        yield return new WaitForSeconds(2.0f);
        this.extraLifePopupMenu.Activate();
        this.hudPanel.SetActive(false);
    }

    /// <summary>
    /// Needs an extra-life item in the player's inventory. Without one the round ends with no
    /// further delay. With one, the item is removed and the restart begins immediately.
    /// </summary>
    public void OnExtraLifePopupCompleted()
    {
        LocalPlayer localPlayer = MainController.instance.localPlayer;
        Item.BaseItem item = localPlayer.FindItemWithDescriptionType<Powerups.IngameExtraLifePowerupDescription>();
        if (item == null)
        {
            StartCoroutine(ShowGameOverMenu(0.0f));
        }
        else
        {
            localPlayer.RemoveItem(item);
            _extraLifeUsed++;
            StartCoroutine(RestartWithExtraLife(0.0f, "Powerup/ExtraLifeAnimation"));
        }
    }

    public void OnDyingInTutorial()
    {
        this.bigTextPanel.gameObject.SetActive(false);
        StartCoroutine(this.RestartTutorialWithDelay());
    }

    /// <summary>
    /// Waits until the animation object is destroyed, which a Unity null check detects. If
    /// instantiation returns null, the wait is skipped. The current section is then replaced by a
    /// landing section and the player is put at its start with the chase camera snapped into place.
    /// </summary>
    public IEnumerator RestartWithExtraLife(float delay, string animationPrefabName)
    {
        if (delay > 0.0f)
        {
            yield return new WaitForSeconds(delay);
        }

        GameObject extraLifeAnimation = MainController.instance.InstantiateGameObjectUnderRootScene(animationPrefabName);
        while (extraLifeAnimation != null)
        {
            yield return new WaitForEndOfFrame();
        }

        this.FadeFromBlack();
        this.hudPanel.SetActive(true);
        this.ReplaceCurrentTrackSectionWithLandingTrackSection();
        instance.ResetPlayerPositionMidGameAtCurrentTrack(Vector3.zero);
        MonsterChaseCamera chaseCam = Camera.main.GetComponent<MonsterChaseCamera>();
        chaseCam.enabled = true;
        chaseCam.ResetCameraInstantly();
    }

    public IEnumerator RestartTutorialWithDelay()
    {
        yield return new WaitForSeconds(1.5f);
        this.RestartTutorial();
    }

    /// <summary>
    /// The player goes back to the saved tutorial section and point, not to the start of the round.
    /// </summary>
    public void RestartTutorial()
    {
        this.FadeFromBlack();
        this.SetCurrentTrackSection(this.currentTutorialTrackSection);
        this.ResetPlayerPositionMidGame(this.tutorialRestartPosition);
        Camera.main.GetComponent<MonsterChaseCamera>().enabled = true;
        this.bigTextPanel.ShowText(LocalizationUtils.Get("TutorialTryAgain"), 2.0f);
    }

    /// <summary>
    /// Places the player along the current section's start direction by the distance already
    /// travelled into that section. With 250 travelled and the section starting at 200, that is 50
    /// units forward of its start point.
    /// </summary>
    public void ResetPlayerPositionMidGameWithSameDistanceTravelled(Vector3 offset)
    {
        Vector3 resetPosition = this.currentTrackSection.startPoint.position;
        resetPosition += this.currentTrackSection.startPoint.rotation * (Vector3.forward * (this.levelContext.distanceTravelled - this.currentTrackSection.totalPreviousPathLength));
        resetPosition += offset;
        this.ResetPlayerPositionMidGame(resetPosition);
    }

    public void ResetPlayerPositionMidGameAtCurrentTrack(Vector3 offset)
    {
        DirectionalPoint3 trackStart = this.currentTrackSection.startPoint;
        Vector3 resetPosition = trackStart.position;
        this.ResetPlayerPositionMidGame(resetPosition + offset);
    }

    /// <summary>
    /// The level context is re-seeded from the transform after the move, so path tracking does not
    /// count the jump as distance.
    /// </summary>
    public void ResetPlayerPositionMidGame(Vector3 position)
    {
        this.playerController.ResetPosition(position);
        this.levelContext.ResetPlayerPositionOnTrackPath(this.playerController.cachedTransform.position);
    }

    /// <summary>
    /// Drops every section up to and including the current one and puts the replacement at the
    /// front, ending where the old current section ended. Its path total is the distance already
    /// travelled, so the run carries on from there, and the later sections' totals move on by the
    /// same amount, which keeps the running totals consistent. The current section must be in the list.
    /// </summary>
    public void ReplaceCurrentTrackSection(TrackSections.TrackSection replacement)
    {
        DirectionalPoint3 currentEndPoint = this.currentTrackSection.endPoint;
        this.RemoveActiveTracks(this.activeTrackSections.IndexOf(this.currentTrackSection) + 1);

        replacement.SetEndPoint(currentEndPoint);
        replacement.totalPreviousPathLength = this.levelContext.distanceTravelled;

        if (this.activeTrackSections.Count > 0)
        {
            TrackSections.TrackSection firstTrackSection = this.activeTrackSections[0];
            replacement.nextTrackSection = firstTrackSection;
            float shift = replacement.totalPreviousPathLength + replacement.GetPathLength() - firstTrackSection.totalPreviousPathLength;
            foreach (TrackSections.TrackSection trackSection in this.activeTrackSections)
            {
                trackSection.totalPreviousPathLength += shift;
            }
        }
        this.activeTrackSections.Insert(0, replacement);
        this.SetCurrentTrackSection(replacement);
    }

    public void ReplaceCurrentTrackSectionWithLandingTrackSection()
    {
        this.ReplaceCurrentTrackSection(this.CreateLandingTrackSection());
    }

    public bool gamePaused
    {
        get
        {
            return this._gamePaused;
        }
        // The time scale is saved and frozen only on an actual change, so pausing twice does not
        // overwrite the saved scale with 0. The screen may sleep while paused, and is kept awake
        // again only if the player is still alive on resume.
        set
        {
            if (this._gamePaused != value)
            {
                this._gamePaused = value;
                if (this._gamePaused)
                {
                    this.gamePausedTimeScale = Time.timeScale;
                    Time.timeScale = 0.0f;
                    Screen.sleepTimeout = SleepTimeout.SystemSetting;
                }
                else
                {
                    Time.timeScale = this.gamePausedTimeScale;
                    if (!this.playerController.IsDead())
                    {
                        Screen.sleepTimeout = SleepTimeout.NeverSleep;
                    }
                }
            }
            // A countdown left visible from an earlier resume is hidden whenever the game is
            // paused, even when the flag was already set.
            if (this._gamePaused && this.resumeCountDownPanel.activeSelf)
            {
                this.resumeCountDownPanel.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A living player is not unpaused here. The countdown panel is shown, or restarted if it is
    /// already visible. A dead player is unpaused at once because no countdown is needed.
    /// </summary>
    public void ResumePausedGame()
    {
        if (this.gamePaused)
        {
            if (!this.playerController.IsDead())
            {
                if (this.resumeCountDownPanel.activeSelf)
                {
                    this.resumeCountDownPanel.GetComponent<ResumeCountDown>().Restart();
                }
                else
                {
                    this.resumeCountDownPanel.SetActive(true);
                }
            }
            else
            {
                this.gamePaused = false;
            }
        }
    }

    /// <summary>
    /// Advances at most one section per frame. The next section must already exist, which the
    /// extension in LateUpdate is there to keep true.
    /// </summary>
    private void UpdateCurrentTrackSection()
    {
        if (this.currentTrackSection.IsPointPastTrackSection(this.playerController.cachedTransform.position))
        {
            this.SetCurrentTrackSection(this.currentTrackSection.nextTrackSection);
        }
    }

    /// <summary>
    /// The old section is notified before the new one. The new section must not be null, because it
    /// is called at once.
    /// </summary>
    private void SetCurrentTrackSection(TrackSections.TrackSection newTrackSection)
    {
        if (this.currentTrackSection != null)
        {
            this.currentTrackSection.OnPlayerExit();
        }
        this.currentTrackSection = newTrackSection;
        this.currentTrackSection.OnPlayerEnter();
        // 튜토리얼 구간에 들어서면 그 설명과 아이콘을 보여 주고, 마지막 튜토리얼 구간을 지나면 튜토리얼을 마친다
        if (this.IsInTutorial() && newTrackSection != this.currentTutorialTrackSection)
        {
            List<TutorialDescription> tutorials = DescriptionDatabase.FindDescriptions<TutorialDescription>();
            if (this.tutorialSectionIndex < tutorials.Count)
            {
                TutorialDescription tutorial = tutorials[this.tutorialSectionIndex++];
                this.StartTutorial(tutorial.descriptionText, tutorial.iconName);
            }
            else
            {
                this.CompleteTutorial(true);
            }
        }
    }

    private int tutorialSectionIndex = 0;

    /// <summary>
    /// A description marked as a mode end reports Normal, whatever mode it declares.
    /// </summary>
    public TrackSections.TrackSectionMode GetCurrentTrackSectionMode()
    {
        if (this.currentTrackSection.trackSectionDescription.modeEnd)
        {
            return TrackSections.TrackSectionMode.Normal;
        }
        return this.currentTrackSection.trackSectionDescription.trackSectionMode;
    }

    public void OnDestroy()
    {
        // The time scale is restored so a pause active at teardown does not freeze the next scene.
        Time.timeScale = 1.0f;
        MainController.instance.RemoveGameEventListener<GameEvents.UnlockPenguinEvent>(this.OnPenguinUnlocked);
        this.achievementNotification.removeAchievement();

        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    /// <summary>
    /// Returns the first enabled camera behaviour on the main camera, or null when none is enabled.
    /// </summary>
    public CameraBehaviour cameraBehaviour
    {
        get
        {
            CameraBehaviour[] cameraBehaviours = Camera.main.GetComponents<CameraBehaviour>();
            foreach (CameraBehaviour cameraBehaviour in cameraBehaviours)
            {
                if (cameraBehaviour.enabled)
                {
                    return cameraBehaviour;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Enables T without disabling any other behaviour, so the caller must make sure no other one
    /// stays enabled.
    /// </summary>
    public void SetCameraBehaviour<T>() where T : CameraBehaviour
    {
        T cameraBehaviour = Camera.main.GetComponent<T>();
        cameraBehaviour.enabled = true;
    }

    public bool IsGamePlaying()
    {
        return !this.playerController.IsDead() && !this.gamePaused;
    }

    /// <summary>
    /// Going to the background always pauses. On return, play resumes through the countdown only if
    /// the pause menu is closed, so a manual pause stays in effect.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            this.gamePaused = true;
        }
        else if (!this.pauseMenu.gameObject.activeSelf)
        {
            this.ResumePausedGame();
        }
    }

    /// <summary>
    /// The restart point is the section start plus the distance already travelled into the section
    /// along its start direction, the same formula as
    /// ResetPlayerPositionMidGameWithSameDistanceTravelled.
    /// </summary>
    public void StartTutorial(string text, string iconName)
    {
        this.currentTutorialTrackSection = this.currentTrackSection;
        this.tutorialRestartPosition = this.currentTutorialTrackSection.startPoint.position;
        this.tutorialRestartPosition += this.currentTutorialTrackSection.startPoint.rotation * Vector3.forward * (this.levelContext.distanceTravelled - this.currentTutorialTrackSection.totalPreviousPathLength);

        this.tutorialPanel.StartTutorial(LocalizationUtils.Get(text), iconName);
    }

    /// <summary>
    /// Selects which tip CompleteTutorial shows next. Only CompleteTutorial changes it, so it is
    /// not reset by Restart.
    /// </summary>
    int tutoIndex = 0;
    IEnumerator CompleteTutorialDelay(float delay)
    {
        Debug.LogWarning("CompleteTutorialDelay CompleteTutorialDelay");
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        this.tutorialPanel.FinishAll();
    }

    /// <summary>
    /// The last step clears the tutorial state, saves the flag so the tutorial is not shown again,
    /// and closes the panel after three seconds. Earlier steps show tips 0 to 3 in turn, and calls
    /// after the fourth leave the panel unchanged.
    /// </summary>
    public void CompleteTutorial(bool lastTutorial)
    {
        if (lastTutorial)
        {
            Debug.LogWarning("lastTutorial lastTutoriallastTutorial");
            StartCoroutine(CompleteTutorialDelay(3.0f));
            AnalyticManager.LogEvent("FinishTutorial");
            this.currentTutorialTrackSection = null;
            DataManager.Inst.ConfigData.ShowTutorial = false;

            this.tutorialPanel.gameObject.SetActive(true);
            this.tutorialPanel.SetIcon("IconGiant");
            this.tutorialPanel.SetText("진격의 펭귄 상태에서 장애물을 파괴할 때마다 \n점수를 얻을 수 있습니다.");
        }
        else
        {
            if (this.tutoIndex == 0)
            {
                this.tutorialPanel.SetIcon("IconBall");
                this.tutorialPanel.SetText("얼음공을 획득하면 점수가,\n 물고기를 획득하면 물고기 보유량이 증가합니다.");
            }
            else if (this.tutoIndex == 1)
            {
                this.tutorialPanel.SetIcon("IconOctopos");
                this.tutorialPanel.SetText("길 위에 문어가 부딪히면 먹물을 뿌리지만\n 대신 점수를 얻을 수 있답니다.");

            }
            else if (this.tutoIndex == 2)
            {
                this.tutorialPanel.SetIcon("");
                this.tutorialPanel.SetText("");
            }

            else if (this.tutoIndex == 3)
            {
                this.tutorialPanel.SetIcon("IconEgg");
                this.tutorialPanel.SetText("펭귄알을 모아 신비한 상자를 열어보세요.");
            }
            this.tutoIndex++;


        }
    }

    public void HideTutorialUI()
    {
        this.tutorialPanel.gameObject.SetActive(false);

    }

    public bool IsInTutorial()
    {
        return this.currentTutorialTrackSection != null;
    }

    private void OnPenguinUnlocked(GameEvents.UnlockPenguinEvent unlockPenguinEvent)
    {
        this.penguinUnlockedFeedPostMenu.Activate();
        this.penguinUnlockedFeedPostMenu.SetPenguin(unlockPenguinEvent.penguinDescription);
    }

    /// <summary>
    /// The reward is paid out over time by a coroutine, so fishCount reaches its final value only
    /// after the last flycon is sent.
    /// </summary>
    public void RewardCoinsWithFlycons(int fishCount)
    {
        StartCoroutine(this.RewardCoinsWithFlyconImpl(fishCount));
    }

    /// <summary>
    /// Splits the reward into flycons, using the red fish while the remainder is at least its worth
    /// and the default fish otherwise. Each one adds its count to fishCount at launch, 0.02 seconds
    /// apart. If red is worth 10 and default 1, a reward of 23 gives 10, 10, 1, 1, 1. At least one
    /// flycon is always sent, even for a reward of 0.
    /// </summary>
    private IEnumerator RewardCoinsWithFlyconImpl(int rewardamount)
    {
        RedFishPickupDescription redFishPickupDescription = FishPickupGenerator.GetFishPickupDescription<RedFishPickupDescription>();
        while (true)
        {
            FishPickupDescription fishPickupDescription = FishPickupGenerator.defaultFishPickupDescription;
            if (rewardamount >= redFishPickupDescription.fishCount)
            {
                fishPickupDescription = redFishPickupDescription;
            }

            GameObject flyconEffect = this.InstantiateEffectGameObject(fishPickupDescription.flyconPrefabName);
            FishPickupFlycon fishPickupFlycon = flyconEffect.GetComponent<FishPickupFlycon>();
            fishPickupFlycon.startPosition = this.playerController.cachedTransform.position;
            fishPickupFlycon.positionOffset = new Vector3(RandomUtils.RangeFloat(-0.2f, 0.2f), RandomUtils.RangeFloat(-0.2f, 0.2f), 0.0f);
            fishPickupFlycon.targetTransform = this.coinIcon.transform;
            fishPickupFlycon.Restart();

            this.fishCount += fishPickupDescription.fishCount;
            rewardamount -= fishPickupDescription.fishCount;

            if (rewardamount > 0)
            {
                yield return new WaitForSeconds(0.02f);
            }
            else
            {
                break;
            }
        }



    }

    /// <summary>
    /// Checks every active section, including ones the player has already passed but which have not
    /// yet been pruned.
    /// </summary>
    public bool HasActiveTrackSectionWithTag(string tag)
    {
        for (int i = 0; i < this.activeTrackSections.Count; ++i)
        {
            if (this.activeTrackSections[i].trackSectionDescription.HasTag(tag))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Linear search over this round's collected items by description id. Duplicates do not matter,
    /// since the first match returns.
    /// </summary>
    public bool HasCollectedItem(int descriptionId)
    {
        for (int i = 0; i < this.itemsCollected.Count; ++i)
        {
            if (this.itemsCollected[i].description.id == descriptionId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first collected item whose description is of type T, or null when none is.
    /// </summary>
    public Item.BaseItem FindCollectedItem<T>() where T : Description
    {
        for (int i = 0; i < this.itemsCollected.Count; ++i)
        {
            if (this.itemsCollected[i].description is T)
            {
                return this.itemsCollected[i];
            }
        }
        return null;
    }
}
