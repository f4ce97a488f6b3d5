/*
 * Hands the final score, coins collected and penguins saved to listeners. Dispatch constructs the
 * event only when a GameOverEvent listener is registered. Without a listener, DispatchEvent would
 * find no callback and do nothing, so the check only saves the allocation.
 */
using UnityEngine;

namespace GameEvents {
    /// <summary>
    /// Event sent when the game is over.
    /// </summary>
    public class GameOverEvent : GameEvent
    {
        public float finalScore;
        public int coinsCollected;
        public int penguinsSaved;
    
        public GameOverEvent(float finalScore, int coinsCollected, int penguinsSaved)
        {
            this.finalScore = finalScore;
            this.coinsCollected = coinsCollected;
            this.penguinsSaved = penguinsSaved;
        }
    
        public static void Dispatch(EventDispatcher dispatcher, float finalScore, int coinsCollected, int penguinsSaved)
        {
            if (dispatcher.HasEventListeners<GameOverEvent>())
            {
                dispatcher.DispatchEvent<GameOverEvent>(new GameOverEvent(finalScore, coinsCollected, penguinsSaved));
            }
        }
    }
}
