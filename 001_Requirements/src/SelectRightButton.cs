/*
 * Mirror of the left button: clicks call SelectPenguinToTheRight on the PlayerSelectionScene found
 * at Start.
 */
using UnityEngine;

public class SelectRightButton : MonoBehaviour {
    public PlayerSelectionScene playerSelectionScene;
    
    // Use this for initialization
    void Start () {
        playerSelectionScene = Utils.GameObjectUtils.FindComponentInSelfAndParent<PlayerSelectionScene>(this.gameObject);
    }
    
    void OnClick()
    {
        playerSelectionScene.SelectPenguinToTheRight();
    }
}
