namespace Modifiers
{
	// 마지막 모드 끝 구간 뒤로 놓인 트랙 길이를 더한다
	public class AddDistanceSinceLastModeEnd : ValueModifier
	{
		public override float Apply(float value, LevelContext levelContext)
		{
			return value + levelContext.DistanceFromLastModeEnd();
		}
	}
}
