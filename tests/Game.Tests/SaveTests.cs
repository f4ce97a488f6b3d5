/*
 * Checks that saved data survives a round trip. It covers Prefs values of several types flushed
 * with compression and loaded back, a shorter file overwriting a longer one, and MainController's
 * save read by the next controller. It also covers the binary save formats of a weekly challenge
 * and a daily reward. Each round trip writes through one object and reads through a fresh one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Game.Tests
{
	public class SaveTests : EngineTest
	{
		[Fact]
		public void PrefsFlushedCompressedAreReadBackOnTheNextStart()
		{
			// Compression is set only on the writing storage; the reading storage is created
			// without setting it, yet the values still come back.
			LocalDataStorage storage = new LocalDataStorage { useDataCompression = true };
			DateTime when = new DateTime(2026, 12, 18, 9, 30, 0);
			Prefs.SetValue("fish", 1234);
			Prefs.SetValue("nick", "펭귄");
			Prefs.SetValue("bgm", false);
			Prefs.SetValue("lastLogin", when);
			Prefs.Flush(storage);

			// Two keys are removed from memory so Load has to restore them from the flushed file.
			Prefs.DeleteKey("fish");
			Prefs.DeleteKey("nick");
			Prefs.Load(new LocalDataStorage());

			Assert.Equal(1234, Prefs.GetInt("fish"));
			Assert.Equal("펭귄", Prefs.GetString("nick"));
			// The default true would be returned if the stored false were missing.
			Assert.False(Prefs.GetBool("bgm", true));
			Assert.Equal(when, Prefs.GetDateTime("lastLogin"));
		}
	
		[Fact]
		public void AShorterSaveReplacesALongerOneWhole()
		{
			LocalDataStorage storage = new LocalDataStorage();
			storage.WriteAllBytes("save", new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });

			// The second write must replace the file whole: reading back gives only the two new
			// bytes and none of the old tail.
			storage.WriteAllBytes("save", new byte[] { 9, 9 });

			Assert.Equal(new byte[] { 9, 9 }, storage.ReadAllBytes("save"));
		}

		[Fact]
		public void SavedGameIsReadBackByTheNextStart()
		{
			UnityEngine.GameObject first = new UnityEngine.GameObject("MainController");
			first.AddComponent<MainController>();
			// Set after the first controller exists and deleted after SaveGame, so only that save
			// can bring the key back when the second controller starts.
			Prefs.SetValue("promotionClaimed", true);
			MainController.instance.SaveGame();
			Prefs.DeleteKey("promotionClaimed");
			UnityEngine.Object.Destroy(first);

			new UnityEngine.GameObject("MainController").AddComponent<MainController>();

			Assert.True(Prefs.GetBool("promotionClaimed"));
		}

		[Fact]
		public void AWeeklyChallengeWithAnEmptyRewardSlotIsSavedAndReadBack()
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			// The first reward has no item element, so its slot in rewardItems is null and must
			// stay null after the round trip. The second holds item 600 with count 2.
			doc.LoadXml("<weeklyChallenge id='7101'><rewards><reward tokens='10'/><reward tokens='30'><item itemId='600' count='2'/></reward></rewards></weeklyChallenge>");
			WeeklyChallengeDescription description = new WeeklyChallengeDescription();
			description.InitializeFromXml(doc.DocumentElement);
			WeeklyChallenge written = description.CreateWeeklyChallenge();
			written.TryToStart(DateTime.Now);
			MemoryStream stream = new MemoryStream();
			written.WriteSaveData(new BinaryWriter(stream));
			WeeklyChallenge read = description.CreateWeeklyChallenge();

			read.ReadSaveData(new BinaryReader(new MemoryStream(stream.ToArray())));

			Assert.Null(read.rewardItems[0]);
			Assert.Equal(2, read.rewardItems[1].count);
		}

		[Fact]
		public void DailyRewardSaveIsReadBackAsWritten()
		{
			// Every field is set away from its default, so each one's round trip shows in the
			// assertions.
			DailyReward written = new DailyReward { consecutiveClaimDays = 4, claimed = true, lastUpdateTime = new DateTime(2026, 12, 17, 8, 0, 0) };
			MemoryStream stream = new MemoryStream();
			written.WriteSaveData(new BinaryWriter(stream));
			DailyReward read = new DailyReward();

			read.ReadSaveData(new BinaryReader(new MemoryStream(stream.ToArray())));

			Assert.Equal(4, read.consecutiveClaimDays);
			Assert.True(read.claimed);
			Assert.Equal(written.lastUpdateTime, read.lastUpdateTime);
		}
	}
}
