using System.IO;

namespace Item
{
	/// <summary>
	///  플레이어가 가진 아이템: 설명(description)과 저장할 상태
	/// </summary>
	public class BaseItem
	{
		public Description description;

		public BaseItem(Description description)
		{
			this.description = description;
		}

		public virtual void WriteSaveData(BinaryWriter writer)
		{
		}

		public virtual void ReadSaveData(BinaryReader reader)
		{
		}
	}
}
