namespace Modifiers
{
	// 마지막 끝 모서리(endEdge) 구간 뒤로 놓인 구간 수를 더한다
	public class AddTrackSectionCountSinceLastEndEdge : ValueModifier
	{
		public override float Apply(float value, LevelContext levelContext)
		{
			return value + levelContext.GetTrackSectionCountSinceLastEndEdge();
		}
	}
}
