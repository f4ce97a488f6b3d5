/*
 * Passes the ControllerColliderHit from a character controller collision to listeners unchanged.
 * Dispatch builds the event only when a ScreenSplatterEvent listener is registered; otherwise
 * nothing is allocated.
 */
using UnityEngine;

namespace GameEvents {
    /// <summary>
    /// Event sent with the collision that splatters the screen.
    /// </summary>
    public class ScreenSplatterEvent : GameEvent
    {
        public ControllerColliderHit collision;
    
        public ScreenSplatterEvent(ControllerColliderHit collision)
        {
            this.collision = collision;
        }
    
        public static void Dispatch(EventDispatcher dispatcher, ControllerColliderHit collision)
        {
            if (dispatcher.HasEventListeners<ScreenSplatterEvent>())
            {
                dispatcher.DispatchEvent<ScreenSplatterEvent>(new ScreenSplatterEvent(collision));
            }
        }
    }
}
