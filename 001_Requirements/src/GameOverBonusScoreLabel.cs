using UnityEngine;

public class GameOverBonusScoreLabel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UILabel label = GetComponent<UILabel>();
        label.text = Mathf.FloorToInt(MainGame.instance.bonusScore).ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
