/// <summary>
/// Store ids with fixed values: None is 0, then Google 1 through LGT 5.
/// </summary>
public  enum MarketType
{
	None = 0,
	Google = 1,
	Apple = 2,
	SKT = 3,
	KTF = 4,
	LGT = 5,
}
