namespace Modifiers
{
	// 고드름 줄이기 아이템이 켜져 있으면 가중치를 percentLess 만큼 줄인다
	public class LessIciclePowerupModifier : ValueModifier
	{
		public override float Apply(float value, LevelContext levelContext)
		{
			LessIciclePowerup lessIciclePowerup = levelContext.GetPlayerController().GetActivePowerup<LessIciclePowerup>();
			if (lessIciclePowerup == null)
			{
				return value;
			}
			return value * (100 - lessIciclePowerup.lessIciclePowerupDescription.percentLess) / 100f;
		}
	}
}
