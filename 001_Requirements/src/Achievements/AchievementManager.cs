namespace Achievements
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Achievements.Descriptions;
    using GameEvents;
    using UnityEngine;

    /// <summary>
    /// The manager of the achievements. It is responsible for
    /// the operations of reporting and managing the descriptions
    /// of the achievements.
    /// </summary>
    public class AchievementManager
    {

        private const string LOCAL_SAVED_ACHIEVEMENTS_KEY = "{0},{1},{2}";

        /// <summary>
        /// The count of unclaimed completed achievements.
        /// </summary>
        private int badgeCount;

        /// <summary>
        /// The achievements created from the achievement descriptions.
        /// </summary>
        public List<Achievement> achievements = new List<Achievement>();

        /// <summary>
        /// The identifier of the user who's achievements are being tracked.
        /// </summary>
        private string userId = string.Empty;

        /// <summary>
        /// The list of remote achievements, loaded in order of priority.
        /// The first is considered the primary one.
        /// </summary>
        private List<RemoteAchievements> remoteAchievementss = new List<RemoteAchievements>();

        /// <summary>
        /// Called when an achievement is completed.
        /// </summary>
        public event Action<AchievementDescription> achievementCompleted;

        /// <summary>
        /// Constructor for the achievement manager.
        /// </summary>
        public AchievementManager()
        {
        }

        /// <summary>
        /// Factory method for creating a properly initialized achievement manager
        /// </summary>
        /// <returns></returns>
        public static AchievementManager CreateDefaultAchievementManager()
        {
            AchievementManager achievementManager = new AchievementManager();
            achievementManager.CreateDefaultAchievements();
            return achievementManager;
        }
        
        /// <summary>
        /// Initialize achievements provided that its requirements are satisfied
        /// and the game event dispatcher is properly initialized.
        /// </summary>
        public void CreateDefaultAchievements()
        {
            var achievementDescriptions = DescriptionDatabase.FindDescriptions<AchievementDescription>();
            achievements.Clear();

            foreach (var achievementDescription in achievementDescriptions)
            {
                if (achievementDescription.AreRequirementsSatisfied())
                {
                    achievements.Add(achievementDescription.CreateAchievement(this));
                }
            }
        }

        /// <summary>
        /// Activates the listeners for the achievements and
        /// registers them to the provided event dispatcher
        /// AFTER creating default achievements.
        /// </summary>
        /// <param name="gameEventDispatcher">The event dispatcher to use
        /// used for registration of the listeners for the achievements.</param>
        public void RegisterAchievementListeners(EventDispatcher gameEventDispatcher)
        {
            foreach (var achievement in achievements)
            {
                if (!achievement.IsCompleted())
                {
                    achievement.RegisterListeners(gameEventDispatcher);
                }
            }
        }
        
        /// <summary>
        /// Removes all achievement listeners from its event dispatcher
        /// </summary>
        public void RemoveAllAchievementListeners()
        {
            foreach (var achievement in achievements) {
                achievement.RemoveCurrentListeners();
            }
        }
        
        /// <summary>
        /// Call this to report progress of an achievement immediately. If there are no listeners waiting on
        /// the client then the request is dropped. (Back to being single threaded i guess)
        /// </summary>
        /// <param name="achievement">
        /// A <see cref="Achievement"/>
        /// </param>
        public void ReportProgress(Achievement achievement)
        {
            foreach (var remoteAchievements in remoteAchievementss) {
                ReportProgress(achievement, remoteAchievements);
            }
        }
        
        /// <summary>
        /// Call this to report progress of an achievement immediately. If there are no listeners waiting on
        /// the client then the request is dropped. (Back to being single threaded i guess)
        /// </summary>
        /// <param name="achievement">
        /// A <see cref="Achievement"/>
        /// </param>
        public void ReportProgress(Achievement achievement, RemoteAchievements remoteAchievements)
        {
            if (remoteAchievements.ready) {
                remoteAchievements.ReportProgress(achievement);
            } else {
                achievement.OnReportProgressCompleted(false);
            }
        }
        
        /// <summary>
        /// Resets the progress on all achievements.
        /// This does NOT unregister the listeners for the achievements.
        /// </summary>
        public void ResetAllAchievements()
        {
            // Reset on the client
            CreateDefaultAchievements();
            
            // Reset on the server
            foreach (var remoteAchievements in remoteAchievementss) {
                remoteAchievements.ResetAllAchievements();
            }
        }

        /// <summary>
        /// <para>Adds a source of remote achievements.</para>
        /// <para>Multiple achievement sources can be added at any time.</para>
        /// </summary>
        /// <param name="newRemoteAchievements">
        /// A <see cref="RemoteAchievements"/>
        /// </param>
        public void AddRemoteAchievements(RemoteAchievements newRemoteAchievements)
        {
            if (remoteAchievementss.Contains(newRemoteAchievements)) {
                if(GameConstants.DEBUG) DebugUtils.Log("Same RemoteAchievement should not be added twice");
                return;
            }

            remoteAchievementss.Add(newRemoteAchievements);
            newRemoteAchievements.achievementsLoaded += OnRemoteAchievementsLoaded;
            if(newRemoteAchievements.ready) {
                OnRemoteAchievementsLoaded(true, newRemoteAchievements);
            }
        }
        
        /// <summary>
        /// Gets whether or not the reported remote achievements is the primary of
        /// this achievement manager.
        /// </summary>
        /// <param name="remoteAchievements"></param>
        /// <returns></returns>
        private bool IsPrimaryRemoteAchievements(RemoteAchievements remoteAchievements)
        {
            return remoteAchievementss.IndexOf(remoteAchievements) == 0;
        }

        /// <summary>
        /// Merges current achievement progress on system. Should be called after AddRemoteAchievements.
        /// It is not necessary to call this because it is called by OnRemoteAchievementsLoaded as well,
        /// so when you call AddRemoteAchievements it's called automatically.
        /// 
        /// It's safe to call this method multiple times.
        /// </summary>
        /// <param name="remoteAchievements">
        /// A <see cref="RemoteAchievements"/>
        /// </param>
        private void MergeRemoteAchievements(RemoteAchievements remoteAchievements)
        {
            if (remoteAchievements.SupportsGetProgress())
            {
                if (userId.Length == 0 || userId == remoteAchievements.userId) {
                    // Merge achievement progress from remote to local
                    foreach (var achievement in achievements) {
                        float percentCompletedFromRemote = remoteAchievements.GetProgress(achievement.id);
                        // If the progress from remote is higher than the local
                        // progress, update the local progress
                        if (percentCompletedFromRemote > achievement.percentCompleted) {
                            achievement.percentCompleted = percentCompletedFromRemote;
                        }
                    }
                    // Merge achievement progress from local to remote
                    ReportUnreportedProgress(remoteAchievements);
                } else {
                    // Replace all local achievement progress with the remote progress
                    foreach (var achievement in achievements) {
                        achievement.percentCompleted = remoteAchievements.GetProgress(achievement.id);
                        achievement.ResetListeners();
                    }
                }
            }
            else
            {
                if (userId.Length == 0 || userId != remoteAchievements.userId) {
                    // Only report achievements with nonzero progress, to keep the load light.
                    // You cannot reset achievements so a progress state of 0 is considered the same as no achievement progress.
                    foreach (var achievement in achievements) {
                        if (achievement.percentCompleted > 0) {
                            ReportProgress(achievement, remoteAchievements);
                        }
                    }
                }
            }

            userId = remoteAchievements.userId;
        }
        
        /// <summary>
        /// <para>Called by remote achievements when they have been successfully seeded</para>
        /// </summary>
        /// <param name="success">Success of the call</param>
        /// <param name="remoteAchievements"></param>
        private void OnRemoteAchievementsLoaded(bool success, RemoteAchievements remoteAchievements)
        {
            if (success)
            {
                if (IsPrimaryRemoteAchievements(remoteAchievements))
                {
                    MergeRemoteAchievements(remoteAchievements);
                } else {
                    ReportUnreportedProgress(remoteAchievements);
                }
            }
        }

        /// <summary>
        /// Reports any unreported progress with the given remote achievements.
        /// </summary>
        private void ReportUnreportedProgress(RemoteAchievements remoteAchievements)
        {
            foreach (var achievement in achievements) {
                if (IsAchievementUnreported(achievement, remoteAchievements)) {
                    ReportProgress(achievement, remoteAchievements);
                }
            }
        }

        /// <summary>
        /// Gets whether or not the achievement's progress hasn't been
        /// reported with the given remote achievements (progress is higher
        /// locally).
        /// </summary>
        /// <returns></returns>
        private bool IsAchievementUnreported(Achievement achievement, RemoteAchievements remoteAchievements)
        {
            if (remoteAchievements.SupportsGetProgress()) {
                float percentCompleted = remoteAchievements.GetProgress(achievement.id);
                return (false == Mathf.Approximately(achievement.percentCompleted, percentCompleted))
                    && achievement.percentCompleted > percentCompleted;
            }
            return false;
        }

        /// <summary>
        /// Gets the points of the user's achievements.
        /// </summary>
        /// <param name="currentPoints">Stores the number of points of the 
        /// currently held achievements.</param>
        /// <param name="maxPoints">Stores the number of points of all achievements.</param>
        public void GetPoints(out int currentPoints, out int maxPoints)
        {
            currentPoints = 0;
            maxPoints = 0;

            foreach (var achievement in achievements)
            {
                if (achievement.IsCompleted()) {
                    currentPoints += achievement.description.points;
                }
                maxPoints += achievement.description.points;
            }
        }

        /// <summary>
        /// Refreshes the number of complete and not claimed achievements.
        /// </summary>
        /// <returns>The refreshed count of complete and not claimed count.</returns>
        public int RefreshCompleteClaimedCount()
        {
            badgeCount = 0;
            foreach (Achievement achieve in achievements)
            {
                if (achieve.IsCompleted() && achieve.isClaimed != 1)
                {
                    badgeCount++;
                }
            }
            return badgeCount;
        }

        /// <summary>
        /// <para>Writes the save data for the achievement manager, which
        /// contains the current progress of the player's achievements,
        /// from handling of in-game sessions</para>
        /// </summary>
        public void WriteSaveData()
        {
            string[] ach = new string[achievements.Count];
            for (int i = 0; i < achievements.Count; i++)
            {
                ach[i] = string.Format(CultureInfo.InvariantCulture, LOCAL_SAVED_ACHIEVEMENTS_KEY, achievements[i].id, achievements[i].percentCompleted, achievements[i].isClaimed);
            }
            DataManager.Inst.ConfigData.LocalSavedAchievementsKey = ach;
        }
        
        /// <summary>
        /// <para>Reads the save data which initializes</para>
        /// </summary>
        public void ReadSaveData()
        {
            CreateDefaultAchievements();
            string[] ach = DataManager.Inst.ConfigData.LocalSavedAchievementsKey;
            for (int j = 0; j < ach.Length; j++)
            {
                string[] splitStr = ach[j].Split(',');
                foreach (Achievement cheeve in achievements)
                {
                    if (cheeve.id == splitStr[0])
                    {
                        cheeve.percentCompleted = float.Parse(splitStr[1], CultureInfo.InvariantCulture);
                        if (splitStr.Length > 2)
                            cheeve.isClaimed = int.Parse(splitStr[2]);
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Handles the achievement manager when an achievement is completed
        /// </summary>
        public void OnAchievementCompleted(Achievement achievement)
        {
            if (null != achievementCompleted)
            {
                achievementCompleted(achievement.description);
            }
            WriteSaveData();
        }
    }
}
