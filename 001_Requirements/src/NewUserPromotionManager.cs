/*
 * Downloads a remote promotion XML for users who have not claimed the new-user promotion, loads it
 * into DescriptionDatabase, and lets callers pick and claim the first promotion that matches the
 * current platform and the stored first-launch time. Init starts the download coroutine on
 * MainController. On success the coroutine sets ready, marks the promotion claimed when none
 * applies, and raises readyEvent. GetValidPromotion and ClaimValidPromotion need ready to be true,
 * so callers wait for IsReady or readyEvent. The claimed flag stays in Prefs memory until
 * Prefs.Flush writes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewUserPromotionManager {

  private const string DESCRIPTION_XML_URL = "https://promotions.example/promotion.xml";
  private const string CLAIMED_PREF_ID = "NewUserPromotionClaimed";

  /// <summary>
  /// Set only after a successful download; a failed request leaves it false, and readyEvent never
  /// fires.
  /// </summary>
  private bool ready;

  public event Action readyEvent;

  public List<PromotionDescription> _promotionDescriptions;
  public List<PromotionDescription> promotionDescriptions {
    get {
      // Before ready the backing field is returned unchanged; after ready the database lookup runs
      // once and its result is cached.
      if (ready && _promotionDescriptions == null) {
        _promotionDescriptions = DescriptionDatabase.FindDescriptions<PromotionDescription>();
      }
      return _promotionDescriptions;
    }
  }

  public static bool HasClaimed() {
    return Prefs.GetBool(CLAIMED_PREF_ID, false);
  }

  public void Init() {
    if (!HasClaimed()) {
      MainController.instance.StartCoroutine(LoadRemoteDescriptionXmlFile());
    }
  }

  public bool IsReady() {
    return ready;
  }

  private IEnumerator LoadRemoteDescriptionXmlFile() {
    WWW www = new WWW(DESCRIPTION_XML_URL);
    yield return www;
    if (www.error == null) {
      DescriptionDatabase.LoadXml(www.text);
      www.Dispose();

      ready = true;

      if (!HasValidPromotion()) {
        DebugUtils.Log("No valid promotion for this new user.");
        Prefs.SetValue(CLAIMED_PREF_ID, true);
      }

      // notify any listeners
      if (readyEvent != null) {
        readyEvent();
      }
    } else {
      www.Dispose();
    }
  }

  public bool HasValidPromotion() {
    return GetValidPromotion() != null;
  }

  public PromotionDescription GetValidPromotion() {
    if (ready) {
      // A missing firstLaunchTime falls back to the current local time, and IsValidDate converts
      // it to UTC before comparing.
      DateTime firstLaunchTime = Prefs.GetDateTime("firstLaunchTime", DateTime.Now);
      foreach(PromotionDescription promotion in promotionDescriptions) {
        // only return a promotion if it matches the current platform and date
        if (promotion.IsCurrentPlatformValid()
            && promotion.IsValidDate(firstLaunchTime)) {
          return promotion;
        }
      }
    } else {
      DebugUtils.Log("GetValidPromotion should not be called before IsReady returns true");
    }
    return null;
  }

  public void ClaimValidPromotion() {
    PromotionDescription validPromotion = GetValidPromotion();
    Description itemDescription = DescriptionDatabase.FindDescription(validPromotion.itemId);
    if (itemDescription != null) {
      // find the corresponding item in the player and use it, otherwise just create the item and add it to the player
      if (!itemDescription.ConsumeItem(MainController.instance.localPlayer)) {
        MainController.instance.localPlayer.AddItem(itemDescription.CreateItem());
      }
      Prefs.SetValue(CLAIMED_PREF_ID, true);
    }
  }
}
