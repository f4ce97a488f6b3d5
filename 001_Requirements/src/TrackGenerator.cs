/*
 * Chooses and builds the next track section. Descriptions queued in nextTrackSectionDescriptions
 * are used first, front to back. Otherwise the section is a weighted random pick among the
 * descriptions whose requirements the LevelContext satisfies. The chosen description creates the
 * section, which is initialized with the same LevelContext before it is returned.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TrackGenerator {

  /// <summary>
  /// Static cache shared by every TrackGenerator; it is filled from DescriptionDatabase on first
  /// access and not refreshed afterwards.
  /// </summary>
  private static List<TrackSections.TrackSectionDescription> _trackSectionDescriptions;
  public static List<TrackSections.TrackSectionDescription> trackSectionDescriptions {
    get {
      if (_trackSectionDescriptions == null) {
        _trackSectionDescriptions = DescriptionDatabase.FindDescriptions<TrackSections.TrackSectionDescription>();
      }
      return _trackSectionDescriptions;
    }
  }
  
  // handle reserved track section playback.
  public List<TrackSections.TrackSectionDescription> nextTrackSectionDescriptions = new List<TrackSections.TrackSectionDescription>();
    
  private TrackSections.TrackSectionDescription[] GetValidTrackSectionDescriptions(LevelContext levelContext) {
    List<TrackSections.TrackSectionDescription> validSectionDescriptions = new List<TrackSections.TrackSectionDescription>();
    // Keeps database order, and the weights array below is indexed in step with the returned
    // array.
    foreach (TrackSections.TrackSectionDescription sectionDescription in trackSectionDescriptions) {
      if (sectionDescription.AreRequirementsSatisfied(levelContext)) {
        validSectionDescriptions.Add(sectionDescription);
      }
    }
    return validSectionDescriptions.ToArray();
  }

  public TrackSections.TrackSection generateNextTrackSection(TrackSections.TrackSectionDescription trackSectionDescription, LevelContext levelContext) {
    TrackSections.TrackSection trackSection = trackSectionDescription.CreateTrackSection();
    trackSection.initialize(levelContext);
    return trackSection;
  }

  public TrackSections.TrackSection generateNextTrackSection(LevelContext levelContext) {
    TrackSections.TrackSectionDescription trackSectionDescription;

    // if there are reserved track sections in the queue, then get the top entry
    if (nextTrackSectionDescriptions.Count > 0) {
      // Queued entries skip both the requirement check and the weighting, and each one is removed
      // as it is taken, so it produces one section.
      trackSectionDescription = nextTrackSectionDescriptions[0];
      nextTrackSectionDescriptions.RemoveAt(0);
    } else {
      TrackSections.TrackSectionDescription[] validTrackSectionDescriptions = GetValidTrackSectionDescriptions(levelContext);

      // pick a weight-randomized track section
      float[] weights = new float[validTrackSectionDescriptions.Length];
      for (int i = 0; i < validTrackSectionDescriptions.Length; i++) {
        if(validTrackSectionDescriptions[i].trackSectionMode == TrackSections.TrackSectionMode.Sliding) {
          // exception handle Halfpipe and halfpipe_l so that their weights are as heavy as possible
          if (validTrackSectionDescriptions[i].id == 173 || validTrackSectionDescriptions[i].id == 174) {
            // This is the same value passed as the second argument to PickRandomWeightEntry below.
            weights[i] = 1073741824f;
          } else {
            weights[i] = validTrackSectionDescriptions[i].GetWeightToAppear(levelContext);
          }
        }
        else {
          weights[i] = validTrackSectionDescriptions[i].GetWeightToAppear(levelContext);
        }
      }
      // The index addresses validTrackSectionDescriptions, because weights[i] was built from entry
      // i.
      int index = Utils.RandomUtils.PickRandomWeightEntry(weights, 1073741824f); // 2^30 = 1073741824
      trackSectionDescription = validTrackSectionDescriptions[index];
    }
    return generateNextTrackSection(trackSectionDescription, levelContext); 
  }

}
