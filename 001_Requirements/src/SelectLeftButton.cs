/*
 * Finds the PlayerSelectionScene on this object or its parents at Start, replacing any inspector
 * value, and forwards each click to SelectPenguinToTheLeft.
 */
using UnityEngine;

public class SelectLeftButton : MonoBehaviour {
    public PlayerSelectionScene playerSelectionScene;

    // Use this for initialization
    void Start () {
        playerSelectionScene = Utils.GameObjectUtils.FindComponentInSelfAndParent<PlayerSelectionScene>(this.gameObject);
    }
                   
    void OnClick()
    {
        playerSelectionScene.SelectPenguinToTheLeft();
    }
}
