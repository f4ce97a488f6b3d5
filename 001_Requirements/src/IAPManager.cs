/// <summary>
///  인앱 결제 창구. purchaseManager 는 이 기기의 결제 플러그인(안드로이드는 Google IAB)
/// </summary>
public class IAPManager
{
	private const string ANDROID_APP_PUBLIC_KEY = "YOUR_ANDROID_APP_PUBLIC_KEY";

	public static IAPManager instance = new IAPManager();

	public PurchaseManager purchaseManager = PurchaseManager.CreatePurchaseManager();

	// 결제 플러그인을 (다시) 연다. 연결되면 가진 상품 조회가 뒤따른다
	public void Reload()
	{
		purchaseManager.Initialize(ANDROID_APP_PUBLIC_KEY);
	}

	public void PurchaseProduct(IAPDescription iapDescription)
	{
		purchaseManager.PurchaseProduct(iapDescription, 1);
	}
}
