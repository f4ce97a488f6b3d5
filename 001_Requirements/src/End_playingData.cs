public struct End_playingData
{
	public int character_id;
	public int level;				//!<스피드 레벨
	public float multiple;	//!<배수
	public int score;				//!<점 수
	public int distance;		//!<이동거리
	public int rescue_count;	//!<주워모은 눈 수
	public int octopus_count;		//!<문어를 몇번밟았느냐
	public int destroy_count;	//!<파괴한 적 숫자
	public int bonus_point;			//!<점프대 몇점을 받았는가
	public int earned_gold;		//!<벌어들인 젤리
	public int[] used_items;		//!<사용했던 아이템 지급 번호리스트	
	public int revival;
}
