using UnityEngine;

// 살 수 있는 항목이 있는 메뉴: 구매 소리를 함께 쓴다
public class PurchaseMenuBase : MenuBase
{
	public AudioClip defaultBuyAudioClip;
}
