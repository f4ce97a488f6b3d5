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
			LocalDataStorage storage = new LocalDataStorage { useDataCompression = true };
			DateTime when = new DateTime(2026, 12, 18, 9, 30, 0);
			Prefs.SetValue("fish", 1234);
			Prefs.SetValue("nick", "펭귄");
			Prefs.SetValue("bgm", false);
			Prefs.SetValue("lastLogin", when);
			Prefs.Flush(storage);

			Prefs.DeleteKey("fish");
			Prefs.DeleteKey("nick");
			Prefs.Load(new LocalDataStorage());

			Assert.Equal(1234, Prefs.GetInt("fish"));
			Assert.Equal("펭귄", Prefs.GetString("nick"));
			Assert.False(Prefs.GetBool("bgm", true));
			Assert.Equal(when, Prefs.GetDateTime("lastLogin"));
		}
	}
}
