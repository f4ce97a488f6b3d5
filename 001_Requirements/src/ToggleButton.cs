using UnityEngine;

/// <summary>
///  켜짐/꺼짐을 표시하는 버튼. 같은 부모 아래 버튼들은 한 묶음으로 다시 그린다
/// </summary>
public class ToggleButton : MonoBehaviour
{
	public GameObject onObject;
	public GameObject offObject;

	void Start()
	{
		Refresh();
	}

	public virtual bool IsOn()
	{
		return false;
	}

	public void Refresh()
	{
		bool isOn = IsOn();
		onObject.SetActive(isOn);
		offObject.SetActive(!isOn);
	}

	public void RefreshAll()
	{
		foreach (ToggleButton toggleButton in transform.parent.GetComponentsInChildren<ToggleButton>()) {
			toggleButton.Refresh();
		}
	}
}
