namespace Achievements
{
    using System.IO;
    using Achievements.Descriptions;
    using GameEvents;
    using UnityEngine;

    /// <summary>
    /// The base class for all achievements. Provides functionality for 
    /// retrieving, classifying, and reporting the achievement.
    /// </summary>
    public class Achievement : Savable
    {

        /// <summary>
        /// The value of the achievement that represents its completion.
        /// </summary>
        private float _achievementValue;

        /// <summary>
        /// The achievement manager of this achievement.
        /// </summary>
        public AchievementManager manager;

        /// <summary>
        /// The descriptor of the achievement.
        /// </summary>
        public AchievementDescription description;

        /// <summary>
        /// The game event dispatcher for the registered event listeners.
        /// </summary>
        protected EventDispatcher gameEventDispatcher;
		
        public int isClaimed;

        /// <summary>
        /// Constructor for an achievement.
        /// </summary>
        /// <param name="description">The descriptor of this achievement.</param>
        /// <param name="manager">The achievement manager of this achievement.</param>
        public Achievement(AchievementDescription description, AchievementManager manager)
        {
            this.manager = manager;
            this.description = description;
        }

        /// <summary>
        /// Initializes listeners for specific kinds of achievements
        /// using the given EventDispatcher.
        /// </summary>
        /// <param name="gameEventDispatcher">The given event dispatcher</param>
        public virtual void RegisterListeners(EventDispatcher gameEventDispatcher)
        {
            this.gameEventDispatcher = gameEventDispatcher;
        }

        /// <summary>
        /// <para>Removes the listeners for the achievement and usub
        /// scribes it from the listeners from gameEventDispatcher.</para>
        /// </summary>
        public virtual void RemoveListeners()
        {
        }

        /// <summary>
        /// Removes and re-adds the achievement listeners, effectively
        /// resetting them. Useful if an inactive achievement was reported
        /// completed after it was activated.
        /// </summary>
        public void ResetListeners()
        {
            if (gameEventDispatcher != null)
            {
                RemoveListeners();
                RegisterListeners(gameEventDispatcher);
            }
        }
        
        public void RemoveCurrentListeners() {
            if (gameEventDispatcher != null) {
                RemoveListeners();
            }
        }

        /// <summary>
        /// Gets the id of the achievement.
        /// </summary>
        public string id
        {
            get { return description.id.ToString(); }
        }

        /// <summary>
        /// Gets or sets the value of the achievement
        /// that is relative to a potential maximum of 100.
        /// </summary>
        public float percentCompleted {

            get {
                return achievementValue / description.completeValue * 100f;
            }

            set {
                _achievementValue = value / 100f * description.completeValue;
            }

        }

        /// <summary>
        /// The value of the achievement that represents its completion.
        /// </summary>
        public float achievementValue {
            get {
                return _achievementValue;
            }

            set {
                if (value > description.completeValue) {
                    _achievementValue = description.completeValue;
                } else {
                    _achievementValue = value;
                }
            }
        }

        /// <summary>
        /// Report progress on the achievement. Removes achievements
        /// listeners & reports current progress if it has completed the achievement.
        /// </summary>
        /// <param name="newAchievementValue">New value of the accumulated achievement value</param>
        public void ReportProgress(int newAchievementValue)
        {
            if (newAchievementValue >= description.completeValue)
            {
                RemoveListeners();
                achievementValue = newAchievementValue;
                ReportCurrentProgress();
                manager.OnAchievementCompleted(this);
            }
        }

        /// <summary>
        /// Attempt to report progress on the achievement if the new
        /// achievement value is higher that the previously reported
        /// achievement value.
        /// </summary>
        /// <param name="newAchievementValue"></param>
        public void TryReportProgress(float newAchievementValue)
        {
            if (newAchievementValue >= description.completeValue)
            {
                // Report completion
                RemoveListeners();
                if (!IsCompleted()) {
                    _achievementValue = description.completeValue;
                    ReportCurrentProgress();
					AnalyticManager.AddEventParam("AchievementId", description.id.ToString());
					AnalyticManager.LogEvent("AchievementUnlocked");
                    manager.OnAchievementCompleted(this);
                }
            }
            // Attempt to report progress
            else if (newAchievementValue > _achievementValue)
            {
                _achievementValue = newAchievementValue;
                ReportCurrentProgress();
            }
        }

        /// <summary>
        /// Reports complete achievement.
        /// </summary>
        public void ReportComplete()
        {
            TryReportProgress(description.completeValue);
        }

        /// <summary>
        /// <para>Reports the current achievement value and percent.</para>
        /// <para>Note that it should only call the manager.</para>
        /// </summary>
        public void ReportCurrentProgress()
        {
            manager.ReportProgress(this);
        }

        /// <summary>
        /// <para>Mark the achievement as completed, but does not call any saving, uploading,
        /// or displaying of the achievement.</para>
        /// <para>It only marks the current achievement and may be used in the reading
        /// of save data of the achievement.</para>
        /// </summary>
        public void MarkComplete()
        {
            _achievementValue = description.completeValue;
        }

        /// <summary>
        /// Returns whether or not the achievement is completed.
        /// </summary>
        /// <returns>
        /// True if the achievement is completed.
        /// Otherwise, false.
        /// </returns>
        public bool IsCompleted()
        {
            return Mathf.Approximately(achievementValue, description.completeValue);
        }
        
        /// <summary>
        /// Handle callback for when the progress reporting is completed
        /// </summary>
        /// <param name="success">Whether or not the operation as successful</param>
        public void OnReportProgressCompleted(bool success)
        {
        }

        
#region Implementation of Savable
        public void WriteSaveData(BinaryWriter writer) {
            // Saved by AchievementManager
        }

        public void ReadSaveData(BinaryReader reader) {
            // Saved by AchievementManager
        }
#endregion
    }
}
