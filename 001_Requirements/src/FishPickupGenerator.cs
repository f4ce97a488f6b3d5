/*
 * Places fish pickups along a track section. For each batch of positions it picks one fish kind,
 * then at each position borrows either a token or that fish from a shared pool and sets its parent
 * and placement. Each pickup then goes through every registered modifier in order, and an event is
 * dispatched. The fish kinds are registered in the description database unless already there.
 * Modifiers are added and removed during play and cleared by Reset, and SwapFishPickup replaces a
 * placed pickup with another kind.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;

/// <summary>
///  트랙의 물고기 자리마다 물고기(또는 토큰)를 놓는다.
///  한 무리는 한 종류: 드문 물고기부터 GetAppearPercentage 확률로 고르고, 아무것도 안 뽑히면 기본 물고기
/// </summary>
public class FishPickupGenerator
{
	// 자리 하나가 토큰이 될 확률 (%)
	public static float TokenFrequency;
	/// <summary>
	/// This is also the last entry of the list below and the fallback when no other kind wins its
	/// roll.
	/// </summary>
	public static FishPickupDescription defaultFishPickupDescription = new YellowFishPickupDescription();

	private const string TOKEN_PREFAB_NAME = "PickupPrefabs/token_pickup";

	/// <summary>
	/// Order matters here. Earlier kinds roll first, so a later kind is chosen only if every kind
	/// before it failed.
	/// </summary>
	private static FishPickupDescription[] fishPickupDescriptions = new FishPickupDescription[] {
		new RedFishPickupDescription(),
		new BlueFishPickupDescription(),
		new GreenFishPickupDescription(),
		new DoubleYellowFishPickupDescription(),
		new PointPickupDescription(),
		defaultFishPickupDescription,
	};

	private List<PickupModifier> pickupModifiers = new List<PickupModifier>();
	/// <summary>
	/// One pool group, built with 200, serves every pickup prefab, tokens included.
	/// </summary>
	private GameObjectPoolGroup pickupPoolGroup = new GameObjectPoolGroup(200);

	public FishPickupGenerator()
	{
		foreach (FishPickupDescription fishPickupDescription in fishPickupDescriptions) {
			// Skips kinds already registered, so a second generator does not register them again.
			if (DescriptionDatabase.FindDescription(fishPickupDescription.id) == null) {
				DescriptionDatabase.RegisterDescription(fishPickupDescription);
			}
		}
	}

	public static T GetFishPickupDescription<T>() where T : FishPickupDescription
	{
		foreach (FishPickupDescription fishPickupDescription in fishPickupDescriptions) {
			if (fishPickupDescription is T) {
				return (T)fishPickupDescription;
			}
		}
		// Returns null when no kind in the list has type T.
		return null;
	}

	public void Reset()
	{
		pickupModifiers.Clear();
	}

	public void AddPickupModifier(PickupModifier pickupModifier)
	{
		pickupModifiers.Add(pickupModifier);
	}

	public void RemovePickupModifier(PickupModifier pickupModifier)
	{
		pickupModifiers.Remove(pickupModifier);
	}

	private FishPickupDescription PickFishPickupDescription(LevelContext levelContext)
	{
		foreach (FishPickupDescription fishPickupDescription in fishPickupDescriptions) {
			// Each kind gets an independent roll. With two kinds at 10% and 20%, the first wins
			// 10% of the time and the second 0.9 × 20 = 18%, leaving 72% for the default.
			if (fishPickupDescription != defaultFishPickupDescription
				&& RandomUtils.RangeFloat(0f, 100f) < fishPickupDescription.GetAppearPercentage(levelContext)) {
				return fishPickupDescription;
			}
		}
		return defaultFishPickupDescription;
	}

	public void GenerateFishPickups(LevelContext levelContext, List<Vector3> positions, List<Quaternion> rotations, Transform parent, TrackSections.TrackSection trackSection)
	{
		// An empty batch returns before any random draw.
		if (positions.Count == 0) {
			return;
		}
		FishPickupDescription fishPickupDescription = PickFishPickupDescription(levelContext);
		for (int i = 0; i < positions.Count; i++) {
			// Each position rolls separately. With TokenFrequency 5, about one place in twenty
			// gets a token instead of the batch's fish.
			string prefabName = RandomUtils.RangeFloat(0f, 100f) < TokenFrequency ? TOKEN_PREFAB_NAME : fishPickupDescription.prefabName;
			PlacePickup(pickupPoolGroup.BorrowGameObject(prefabName), positions[i], rotations[i], parent);
		}
	}

	public void SwapFishPickup(FishPickupDescription fishPickupDescription, GameObject fishPickup)
	{
		Transform transform = fishPickup.transform;
		PlacePickup(pickupPoolGroup.BorrowGameObject(fishPickupDescription.prefabName), transform.position, transform.rotation, transform.parent);
		// The old pickup is removed only after its position, rotation and parent have been copied
		// to the replacement.
		GameObjectUtils.GameObjectPoolAwareDestroy(fishPickup);
	}

	private void PlacePickup(GameObject pickup, Vector3 position, Quaternion rotation, Transform parent)
	{
		pickup.transform.parent = parent;
		pickup.transform.position = position;
		pickup.transform.rotation = rotation;
		foreach (PickupModifier pickupModifier in pickupModifiers) {
			// A modifier may return a different object, and later modifiers and the event receive
			// that object.
			pickup = pickupModifier.ModifyPickup(pickup);
		}
		// Requires MainController to exist, since its dispatcher sends the event.
		GameEvents.FishPickupGeneratedEvent.Dispatch(MainController.instance.gameEventDispatcher, pickup);
	}
}
