/// <summary>
/// Names seven server data categories, LOGIN through RESULT, numbered 0 to 6.
/// </summary>
public enum DATA_TYPE
{
	LOGIN,
	SETUP,
	SHOP,
	USER,
	ITEM,
	INAPP,
	RESULT,
};	
