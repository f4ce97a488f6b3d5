// 미스터리 박스 보상 중 재화 (MysteryItem.item_id): 나머지 id 는 아이템(PowerupDescription) id 이다
public enum ItemType
{
	Fish = 1,
	Gem = 2,
	Heart = 3,
}
