/*
 * Drives a timed powerup component on the player object through the Starting, Normal and Ending
 * states. Restart resolves the linked upgrade, fixes the duration and stamps the start time.
 * Update then checks one state per frame and skips frames while the game is paused or the player
 * is dead. Subclasses override the per-state hooks, StartEnding and Finish to apply and undo their
 * effects. Finish disables the component, so Update stops running until something enables it
 * again.
 */
using UnityEngine;

/// <summary>
/// Base class for all powerups.
/// </summary>
public abstract class ActivePowerup : MonoBehaviour
{
    public Powerups.PowerupDescription powerupDescription;

    public PowerupAnimation powerupStartAnimation;
    public MonsterController playerController;
    protected Upgrades.Upgrade upgrade;

    protected State state;
    private float duration;
    protected float startTime;
    
    public float endingDuration = 1;

    public enum State
    {
        Starting,
        Normal,
        Ending
    }

    protected ActivePowerup()
    {
    }

    public virtual void Awake()
    {
        // Starts disabled, so Update does nothing until the powerup is activated and enabled.
        enabled = false;
    }

    public virtual void Restart()
    {
        state = State.Starting;
        if (powerupDescription.linkedUpgradeDescription != null)
        {
            // Has to run before GetDuration, which prefers the upgrade's duration over the
            // description's.
            upgrade = MainController.instance.localPlayer.GetUpgrade(powerupDescription.linkedUpgradeDescription);
        }

        // Duration is fixed once per activation, so a running powerup keeps this value even if the
        // upgrade changes later.
        duration = GetDuration();

        Reset();
    }

    public virtual void Reset()
    {
        // Only restarts the clock; state and duration are left as they are.
        startTime = Time.time;
    }

    public virtual void StartEnding()
    {
        state = State.Ending;
    }

    /// <summary>
    /// Uses the description's duration unless the upgrade reports a nonzero latest duration.
    /// Example: description 4 and upgrade 6 gives 6; description 4 and upgrade 0 keeps 4.
    /// </summary>
    private float GetDuration()
    {
        var duration = powerupDescription.duration;

        if (upgrade != null)
        {
            var upgradeDuration = upgrade.GetLatestDuration(); 

            if (upgradeDuration != 0)
            {
                duration = upgradeDuration;
            }
        }

        return duration;
    }

    protected virtual bool IsTimeToStartEnding()
    {
        // Permanent powerups (duration 0) never enter Ending on time. Otherwise Ending begins
        // endingDuration seconds before the end: with duration 4 and endingDuration 1, it begins
        // once 3 seconds have elapsed.
        return !powerupDescription.IsPermanent() && Time.time - startTime >= duration - endingDuration;
    }

    protected virtual bool IsTimeToEnd()
    {
        return Time.time - startTime >= duration;
    }

    public void Update()
    {
        if (MainGame.instance.gamePaused)
            return;

        if (playerController.IsDead())
            return;

        // Only one transition is checked per frame, so a new state's hook first runs on the next
        // Update.
        if ( state == State.Starting )
        {
            UpdateStarting();
        }
        else if ( state == State.Normal )
        {
            UpdateNormal();

            if (IsTimeToStartEnding())
            {
                StartEnding();
            }
        }
        else if ( state == State.Ending )
        {
            UpdateEnding();

            if (IsTimeToEnd())
            {
                Finish();
            }
        }
    }

    protected virtual void UpdateStarting()
    {
        // By default the Starting phase lasts a single frame.
        state = State.Normal;
    }

    protected virtual void UpdateNormal()
    {
    }

    protected virtual void UpdateEnding()
    {
    }

    public virtual void Finish()
    {
        enabled = false;
    }
}
