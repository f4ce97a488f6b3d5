using UnityEngine;

namespace GameEvents {
    /// <summary>
    /// Event sent when a player has a higher score than a friend.
    /// </summary>
    public class OvertakeFriendScoreEvent : GameEvent
    {
        public FriendData friend;
    
        public OvertakeFriendScoreEvent(FriendData friend)
        {
            this.friend = friend;
        }
    
        public static void Dispatch(EventDispatcher dispatcher, FriendData friend)
        {
            if (dispatcher.HasEventListeners<OvertakeFriendScoreEvent>())
            {
                dispatcher.DispatchEvent(new OvertakeFriendScoreEvent(friend));
            }
        }
    }
}
