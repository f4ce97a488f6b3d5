/// <summary>
///  인앱 결제 창구. purchaseManager 는 이 기기의 결제 플러그인(안드로이드는 Google IAB)
/// </summary>
public class IAPManager
{
	private const string ANDROID_APP_PUBLIC_KEY = "YOUR_ANDROID_APP_PUBLIC_KEY";

	public static IAPManager instance = new IAPManager();

	public PurchaseManager purchaseManager = PurchaseManager.CreatePurchaseManager();

	public IAPManager()
	{
		purchaseManager.initialized += OnInitialized;
	}

	// 결제 플러그인을 (다시) 연다. 연결되면 상품과 가진(소비 안 된) 구매를 조회한다
	public void Reload()
	{
		purchaseManager.Initialize(ANDROID_APP_PUBLIC_KEY);
	}

	private void OnInitialized(bool success)
	{
		if (success) {
			purchaseManager.RequestPurchasableProducts(purchaseManager.iapDescriptions.ConvertAll(description => description.skuId).ToArray());
		}
	}

	public void PurchaseProduct(IAPDescription iapDescription)
	{
		purchaseManager.PurchaseProduct(iapDescription, 1);
	}
}
