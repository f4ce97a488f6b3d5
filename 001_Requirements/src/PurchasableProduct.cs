/// <summary>
/// Plain data record for one store product: its id, texts, numeric and formatted price, and
/// currency.
/// </summary>
public class PurchasableProduct {
	public string productIdentifier;
	public string title;
	
	public string description;
	
	public float price;
	
	public string currencySymbol; // Returns currency symbol (e.g. $)
	public string currencyCode; // Returns currency 3-letter ISO 4217 format (e.g. USD)
	public string formattedPrice;
	
	public PurchasableProduct()
	{
	}
}
