public enum ShopPaymentType
{
	None = -1,

	Snow,
	Fish,
	Count,					//!< DB 숫자 고정
	Token,
	Cash,
}
