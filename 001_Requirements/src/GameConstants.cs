public static class GameConstants
{
	public static readonly bool DEBUG = false;
	// 구글/T스토어 빌드 (아마존 스토어 아님)
	public static readonly bool AMAZON_PLATFORM = false;
}
