using UnityEngine;

public class PenguinFootstepSound : MonoBehaviour {

  public GameObject walkingTrailPrefab;
  public Transform walkingTrailTransform;

  public AudioClip[] stepAudioClips;
  private AudioSource stepAudioSource;
  public float pitchRangeUp = 1.5f;
  public float pitchRangeLow = 0.5f;

  private Transform cachedTransform;

  public void Start() {
    this.stepAudioSource = this.gameObject.AddComponent<AudioSource>();
    this.cachedTransform = this.transform;
    // instantiate the trail under the root scene and then move it onto the parent
    GameObject trail = Utils.GameObjectUtils.InstantiateGameObject(walkingTrailPrefab, null);
    this.walkingTrailTransform = trail.transform;
    Utils.GameObjectUtils.AttachGameObjectToParent(this.walkingTrailTransform, this.cachedTransform, true);
    // stop the trail; only play it when step sound is played
    this.walkingTrailTransform.particleSystem.Stop();
  }

  public void PlayFootstepSound() {
    AudioClip clip = Utils.RandomUtils.PickRandomFromArray(this.stepAudioClips);
    this.stepAudioSource.pitch = Utils.RandomUtils.RangeFloat(pitchRangeLow, pitchRangeUp);
    Utils.AudioUtils.PlaySound(stepAudioSource, clip);

    this.walkingTrailTransform.particleSystem.Play();
  }

}
