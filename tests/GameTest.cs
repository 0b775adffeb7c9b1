using System;
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh engine with its own saved data, on the start's own scene builders.
public abstract class GameTest : IDisposable
{
	readonly string data = Path.Combine(Path.GetTempPath(), "frog-game-tests", Guid.NewGuid().ToString());

	protected GameTest()
	{
		Host.Echo = false;
		Host.Reset(data);
		Scenes.Register();
		ThirdParties.bannerView = null;
		ThirdParties.localFbUsers.Clear();
		GameManager.SESSION_COUNT = 0;
		SoomlaStore.MarketPaysForTestsOnly = false;
	}

	public void Dispose()
	{
		Host.Reset(data);
		Directory.Delete(data, true);
	}

	// The first scene, then the start screen after its 3 s.
	protected static void Boot()
	{
		Host.Load(Scenes.First);
		Host.Seconds(3.1f);
	}

	// A game after the tutorial, with the frog shown.
	protected static PlayerController Play()
	{
		PlayerPrefs.SetInt("FirstPlay", 1);
		PlayerPrefs.SetInt("TUTORIAL", 1);
		Boot();
		ButtonHandler._obj.PlayButton();
		Host.Seconds(0.6f);
		return PlayerController.instance;
	}

	protected static void Tap() { Host.Tap(240f, 300f); }
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }
	protected static int Count(string text) { return Host.Log.Count(l => l.Contains(text)); }

	protected static void Until(Func<bool> done)
	{
		for (int frame = 0; !done(); frame++)
		{
			Assert.True(frame < 60 * 60, "waited a minute");
			Host.Frames(1);
		}
	}
}
