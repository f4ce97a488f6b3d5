namespace Modifiers
{
	// 마지막 모드 시작 구간 뒤로 놓인 트랙 길이를 더한다
	public class AddDistanceSinceLastModeStart : ValueModifier
	{
		public override float Apply(float value, LevelContext levelContext)
		{
			return value + levelContext.DistanceFromLastModeStart();
		}
	}
}
