/// <summary>
///  id 로 가리킨 설명(description)을 처음 쓸 때 DescriptionDatabase 에서 찾는다 (XML 읽는 순서와 상관없게)
/// </summary>
public class DescriptionLoader
{
	public int descriptionId;
	private Description m_Description;

	public DescriptionLoader(int descriptionId)
	{
		this.descriptionId = descriptionId;
	}

	public Description description {
		get {
			if (m_Description == null) {
				m_Description = DescriptionDatabase.FindDescription(descriptionId);
			}
			return m_Description;
		}
	}

	public void SetDescription(Description description)
	{
		m_Description = description;
		descriptionId = description.id;
	}
}
