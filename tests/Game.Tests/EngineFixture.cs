using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one global player: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>A fresh player with its own save folder for each test.</summary>
	public abstract class EngineTest : IDisposable
	{
		protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

		protected EngineTest()
		{
			Directory.CreateDirectory(dataPath);
			Application.persistentDataPath = dataPath;
			// The game's saved values of an earlier player are not this one's.
			((System.Collections.IDictionary)typeof(Prefs).GetField("dictionary", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
			Engine.Reset();
		}

		public virtual void Dispose()
		{
			Engine.Reset();
			try { Directory.Delete(dataPath, true); } catch (IOException) { }
		}
	}
}
