namespace TrackSections
{
	public class TrackSectionWeightConstants
	{
		public const int WEIGHT_MAX = 1073741823;
		public const int WEIGHT_MIN = 0;
		//rare --> very low priority 
		public const int WEIGHT_RARE = 80;
	
		//low --> low priority
		public const int WEIGHT_LOW = 160;
	
		//medium --> medium priority
		public const int WEIGHT_MEDIUM = 240;
		//high --> high priority
		public const int WEIGHT_HIGH = 320;
	
		//high --> higher priority
		public const int WEIGHT_VERY_HIGH = 400;
	}
}
