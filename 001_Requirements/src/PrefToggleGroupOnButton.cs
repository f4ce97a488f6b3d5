/// <summary>
/// A toggle for one option of a preference group. Its own option is the group default only when
/// isDefaultGroupOption is set, and clicking stores it, then calls RefreshAll.
/// </summary>
public class PrefToggleGroupOnButton : ToggleButton
{
    public bool isDefaultGroupOption;
    public string pref;
    public string groupOption;

    public override bool IsOn()
    {
        string defaultGroupOption = isDefaultGroupOption ? groupOption : null;
        return Utils.PrefUtils.IsGroupOptionOn(pref, groupOption, defaultGroupOption);
    }

    public void OnClick()
    {
        Utils.PrefUtils.SetGroupOption(pref, groupOption);
        RefreshAll();
    }
}
