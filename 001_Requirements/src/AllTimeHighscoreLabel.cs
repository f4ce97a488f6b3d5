/*
 * Counts a UILabel up from the score without its bonus to the full total score, using an iTween
 * value tween. Start picks a tween duration from the size of the starting value and then calls
 * SetScore to start the tween. Each tween update writes visibleScore, Update copies it into the
 * label every frame, and the completion callback stops that copying and writes the final floored
 * total.
 */
using UnityEngine;

public class AllTimeHighscoreLabel : MonoBehaviour
{
	private int currentScore;
	private int visibleScore;
	private UILabel label;
	private bool isUpdateScore;
	private float animateTime;
	private void Start()
	{
		isUpdateScore = true;
		label = base.GetComponent<UILabel>();
		// The starting value leaves out bonusScore, so the tween shows the bonus being added. For
		// example, a total of 1500 with a bonus of 300 starts at 1200, which is above 1000 but not
		// above 10000, so it picks 1.25 seconds.
		visibleScore = MainGame.instance.totalScore - MainGame.instance.bonusScore;
		if (visibleScore > 10000)
		{
			animateTime = 1.5f;
		}
		else
		{
			if (visibleScore > 1000)
			{
				animateTime = 1.25f;
			}
			else
			{
				if (visibleScore > 100)
				{
					animateTime = 0.75f;
				}
				else
				{
					if (visibleScore > 10)
					{
						animateTime = 0.5f;
					}
					else
					{
						animateTime = 0.25f;
					}
				}
			}
		}
		SetScore(Mathf.FloorToInt(MainGame.instance.totalScore));
	}
	private void AnimateVisibleScore()
	{
		// iTween calls back by method name, so the strings ChangeVisibleScore and AnimateScoreEnd
		// must match the method names below.
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"from",
			this.visibleScore,
			"to",
			this.currentScore,
			"onupdate",
			"ChangeVisibleScore",
			"time",
			this.animateTime,
			"onComplete",
			"AnimateScoreEnd"
			}));
	}
	private void AnimateScoreEnd()
	{
		this.isUpdateScore = false;
		this.label.text = Mathf.FloorToInt(MainGame.instance.totalScore).ToString();
	}
	private void ChangeVisibleScore(int i)
	{
		this.visibleScore = i;
	}
	private void SetScore(int i)
	{
		this.currentScore = i;
		this.AnimateVisibleScore();
	}
	private void IncrementScore(int i)
	{
		this.currentScore += i;
		this.AnimateVisibleScore();
	}
	private void DecrementScore(int i)
	{
		this.currentScore -= i;
		this.AnimateVisibleScore();
	}

	private void Update()
	{
		if(this.isUpdateScore)
		{
			this.label.text = this.visibleScore.ToString();
		}
	}
}
