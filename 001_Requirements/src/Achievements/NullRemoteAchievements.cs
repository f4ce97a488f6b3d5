using Achievements;

namespace Achievements
{
    using UnityEngine;

    /// <summary>
    /// Facade that mocks a remote achievement connection
    /// without sending anything anywhere.
    /// </summary>
    public class NullRemoteAchievements : RemoteAchievements {
        
        public NullRemoteAchievements() : base() {}
        
        /// <summary>
        /// Loads achievements.
        /// </summary>
        public override void LoadAchievements(string userId)
        {
            OnAchievementsLoaded(true);
        }
        
        public override float GetProgress(string achivementId)
        {
            return 0;
        }
        
        /// <summary>
        /// Reports progress of an achievement.
        /// </summary>
        /// <param name="achievement">The achievement.</param>
        public override void ReportProgress(Achievement achievement)
        {
            DebugUtils.Log("NullRemoteAchievements.ReportProgress() reporting progress of achievement " + achievement.description.title + "(id:" + achievement.id + "). Does nothing");
        }
        
        /// <summary>
        /// Resets the progress on all achievements.
        /// </summary>
        public override void ResetAllAchievements()
        {
            DebugUtils.Log("NullRemoteAchievements.ResetAllAchievements() resetting all achievements. Does nothing");
        }
        
        public override bool SupportsGetProgress()
        {
            return true;
        }
    }
}
