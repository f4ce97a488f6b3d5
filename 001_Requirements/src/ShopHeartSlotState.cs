public enum ShopHeartSlotState
{
	NotPaid = 0,        //!< 뽑기 하지 않은 제품
	Paid,		    //!< 뽑기 완료한 제품
	
}
