/*
 * Activates the whats-new menu once per id, stored as a Prefs flag, and only until the end of the
 * configured expiry day.
 */
using UnityEngine;

public class ShowWhatsNewMenu : MonoBehaviour {

    public MenuBase whatsNewMenu;
    public int expireYear;
    public int expireMonth;
    public int expireDay;
    public string id = "WhatsNewMenu0";

	// Use this for initialization
	void Start () {
        System.DateTime afterDate = System.DateTime.MaxValue;
        
        // All three parts must be positive to set an expiry; otherwise MaxValue means no expiry,
        // and adding a day makes the expiry day itself inclusive.
        if (expireYear > 0 && expireMonth > 0 && expireDay > 0)
        {
            afterDate = new System.DateTime(expireYear, expireMonth, expireDay);
            afterDate = afterDate.AddDays(1);
        }

        if (System.DateTime.Now <= afterDate && !Prefs.GetBool(id, false))
        {
            Prefs.SetValue(id, true);
            whatsNewMenu.Activate();
        }
	}
}
