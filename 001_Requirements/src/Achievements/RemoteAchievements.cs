/*
 * Base for a remote achievement service. Subclasses load achievements for a user, report progress,
 * reset them, and call OnAchievementsLoaded when loading ends. ready becomes true on the first
 * successful load, and a later failure does not clear it. achievementsLoaded fires on success and
 * failure alike, passing the outcome and this instance.
 */
using UnityEngine;

namespace Achievements
{
    public abstract class RemoteAchievements
    {
        public bool ready;
        public string userId = string.Empty;
        public event System.Action<bool, RemoteAchievements> achievementsLoaded;

        protected void OnAchievementsLoaded(bool success)
        {
            if (success)
            {
                this.ready = true;
            }

            if (this.achievementsLoaded != null)
            {
                this.achievementsLoaded(success, this);
            }
        }

        public abstract bool SupportsGetProgress();
        public abstract float GetProgress(string achievementId);
        public abstract void LoadAchievements(string userId);
        public abstract void ReportProgress(Achievement achievement);
        public abstract void ResetAllAchievements();
    }
}
