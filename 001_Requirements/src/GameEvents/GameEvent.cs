using UnityEngine;

namespace GameEvents {
    /// <summary>
    /// Generic GameEvent base-class.
    /// </summary>
    public class GameEvent
    {
    }
}
