// Drives the game's scripts through the stand-in's player loop, set up as the example sets them up.
using System.Collections.Generic;
using System.Linq;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Scenes that load before the edition's animal scenes and the closing MainMenu, in load order;
	/// the 4x4 editions add the tutorial and use their 4x4 scenes.
	/// </summary>
	const string World4x4 = "MainMenu - Plants, MainMenu - Trees, Tutorial - 4x4, MainMenu - All Plants 4x4, MainMenu - All Trees 4x4, Scene 4x4";
	const string WorldPlain = "MainMenu - Plants, MainMenu - Trees, MainMenu - All Plants, MainMenu - All Trees, Scene";

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test and clears the
	/// static scene, loop, input and settings left by the previous one; the signed-in player is
	/// forgotten but the PlayFab accounts stay.
	/// </summary>
	public GameTests()
	{
		Host.Reset();
		PlayFabClientAPI.ForgetAllCredentials();
	}

	[Fact]
	public void BookPlaysTheClipOfEachButton()
	{
		Book book = World.Book();
		Host.RunFrame();

		book.OpenBook();
		Assert.True(book.BookAni.IsPlaying("Open"));
		book.CloseBook();
		Assert.True(book.BookAni.IsPlaying("Close"));
		book.PuzzleBook();
		Assert.True(book.BookAni.IsPlaying("BookPuzzle"));
	}

	[Fact]
	public void CanyonRunSendsCanyonOnForKeyFourAndForTheJeep()
	{
		var canyon = World.Canyon();

		Host.PressKey("4");
		Host.RunFrame();
		Assert.Equal(new[] { "CanyonOn(109)" }, canyon.Animal.Received);

		// Keys are cleared at the end of each frame, so this frame adds nothing and the trigger's
		// message is the only new one.
		Host.RunFrame();
		canyon.Run.OnTriggerEnter(canyon.Jeep);
		Assert.Equal(new[] { "CanyonOn(109)", "CanyonOn(109)" }, canyon.Animal.Received);
	}

	[Fact]
	public void CanyonRunOffSendsCanyonOffForTheJeep()
	{
		var canyon = World.Canyon();

		canyon.Off.OnTriggerEnter(canyon.Jeep);
		Assert.Equal(new[] { "CanyonOff(400)" }, canyon.Animal.Received);
	}

	[Fact]
	public void CanyonTriggersSendNothingForAnotherTag()
	{
		var canyon = World.Canyon();
		canyon.Jeep.gameObject.tag = "Untagged";

		canyon.Run.OnTriggerEnter(canyon.Jeep);
		canyon.Off.OnTriggerEnter(canyon.Jeep);
		Assert.Empty(canyon.Animal.Received);
	}

	[Fact]
	public void RainShowerSwellsHoldsFadesStopsAndComesAgain()
	{
		// This seed's shower would swell past 1 without the cap.
		UnityEngine.Random.InitState(16);
		Rain rain = World.Rain(true);
		Host.RunFrame();
		Assert.InRange(rain.RainHighLimit, 0.3f, 1f);

		List<float> steps = new List<float>();
		List<int> stepFrames = new List<int>();
		int heldFrames = 0;

		// frame starts at 2 because one frame ran above, so after each RunFrame it equals the
		// host's frame count and the step frames can be checked against RainCountMax.
		for (int frame = 2; frame < 1000000 && rain.Raining; frame++)
		{
			float before = rain.RainScript.RainIntensity;
			Host.RunFrame();
			Assert.Equal(rain.RainRate, rain.RainScript.RainIntensity);

			if (rain.RainMiddle)
			{
				heldFrames++;
			}

			if (rain.RainScript.RainIntensity != before)
			{
				steps.Add(rain.RainScript.RainIntensity);
				stepFrames.Add(frame);
			}
		}

		// The largest step is the peak: it must be exactly 1, every step before it stays under the
		// high limit, and the shower must have held for at least one frame.
		int peak = steps.IndexOf(steps.Max());
		Assert.Equal(1f, steps[peak]);
		Assert.True(steps.Take(peak).All(s => s < rain.RainHighLimit) && heldFrames > 0);
		Assert.All(stepFrames, frame => Assert.Equal(0, frame % rain.RainCountMax));

		// Each step but the peak and the last must move by the raise rate while swelling and by
		// minus the lower rate while fading, the first counted from 0, compared to 4 decimals;
		// with a raise rate of 0.05 the steps read 0.05, 0.10, 0.15.
		for (int i = 0; i < steps.Count - 1; i++)
		{
			if (i != peak)
			{
				Assert.Equal(i < peak ? rain.RainRaiseRate : -rain.RainLowerRate, steps[i] - (i == 0 ? 0f : steps[i - 1]), 4);
			}
		}

		Assert.Equal(0f, steps.Last());
		Assert.False(rain.Raining);

		// Between showers a roll of 50 starts the next one, with its timings set up afresh.
		for (int frame = 0; frame < 1000000 && !rain.Raining; frame++)
		{
			Host.RunFrame();
		}

		Assert.True(rain.Raining && rain.RainStartRnd == 50 && rain.RainCount == 0 && !rain.RainReverse);
	}

	[Fact]
	public void NoShowerStartsWhileSnowIsActive()
	{
		// The shower is off and snow shows, so over ten frames RainCount must stay 0.
		Rain rain = World.Rain(false);
		rain.SnowObj.SetActive(true);

		for (int frame = 0; frame < 10; frame++)
		{
			Host.RunFrame();
		}

		Assert.Equal(0, rain.RainCount);
	}

	[Fact]
	public void AwakeSetsUpAnIphoneBuild()
	{
		// TVVersion left on in the Inspector is cleared: only the checks in Awake set it.
		LoadMainLoop loader = World.Loader("IphoneVersion", "TVVersion");
		Host.RunFrame();

		// An iPhone build loads with high priority, keeps the frame rate at -1, never sleeps,
		// turns only to landscape left, and switches useGUILayout off.
		Assert.Equal(ThreadPriority.High, Application.backgroundLoadingPriority);
		Assert.Equal(-1, Application.targetFrameRate);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.False(Screen.autorotateToPortrait || Screen.autorotateToPortraitUpsideDown || Screen.autorotateToLandscapeRight);
		Assert.True(Screen.autorotateToLandscapeLeft);
		Assert.True(loader.MobileVersion);
		Assert.False(loader.TVVersion || Screen.fullScreen || loader.useGUILayout);
	}

	/// <summary>
	/// Each case gives the Inspector flags (split at spaces), the device type, Android's UI mode
	/// type (4 is television) and the expected set flags in PlatformFlags order, then
	/// LandscapeRight and FullScreen; an Android handheld reporting 4 becomes a TV build, not a
	/// mobile one.
	/// </summary>
	[Theory]
	[InlineData("IpadVersion", DeviceType.Handheld, 1, "MobileVersion LandscapeRight")]
	[InlineData("Win10Version", DeviceType.Desktop, 1, "Win10PCVersion FullScreen")]
	[InlineData("Win10Version", DeviceType.Handheld, 1, "MobileVersion Win10MobileVersion")]
	[InlineData("AndroidVersion", DeviceType.Handheld, 1, "MobileVersion")]
	[InlineData("AndroidVersion", DeviceType.Handheld, 4, "TVVersion AndroidTVVersion")]
	[InlineData("AndroidVersion AmazonVersion", DeviceType.Handheld, 4, "TVVersion AmazonTVVersion")]
	[InlineData("ForceTVVersion", DeviceType.Handheld, 1, "TVVersion")]
	[InlineData("MacVersion", DeviceType.Desktop, 1, "FullScreen")]
	[InlineData("FBVersion", DeviceType.Desktop, 1, "")]
	[InlineData("IOSTVVersion", DeviceType.Handheld, 1, "")]
	public void AwakeSetsThePlatformOfEachBuild(string flags, DeviceType device, int uiModeType, string expected)
	{
		SystemInfo.deviceType = device;
		Host.UiModeType = uiModeType;
		LoadMainLoop loader = World.Loader(flags.Split(' '));
		Host.RunFrame();

		List<string> platform = World.PlatformFlags.Where(flag => (bool)typeof(LoadMainLoop).GetField(flag).GetValue(loader)).ToList();

		if (Screen.autorotateToLandscapeRight)
		{
			platform.Add("LandscapeRight");
		}

		// FullScreen is listed only when full screen, a hidden cursor and a locked cursor all
		// hold.
		if (Screen.fullScreen && !Cursor.visible && Cursor.lockState == CursorLockMode.Locked)
		{
			platform.Add("FullScreen");
		}

		Assert.Equal(expected, string.Join(" ", platform));
	}

	[Theory]
	[InlineData("AndroidVersion", true)]
	[InlineData("IpadVersion", true)]
	[InlineData("IphoneVersion", true)]
	[InlineData("UniversalVersion", true)]
	[InlineData("Win10Version", false)]
	public void MobileBuildsSignInWithPlayFab(string flag, bool signedIn)
	{
		// One frame is enough because this PlayFab client calls back at once; Win10Version must
		// not sign in.
		World.Loader(flag);
		Host.RunFrame();

		Assert.Equal(signedIn, PlayFabClientAPI.IsClientLoggedIn());
	}

	[Fact]
	public void StartLoadsTheSafari4x4WorldBehindTheSplashes()
	{
		LoadMainLoop loader = World.Loader("Safari4x4Game");
		List<string> loaded = new List<string>();

		for (int frame = 0; frame < 100000 && loader.PlayFabControl.LoadDataObj.activeSelf; frame++)
		{
			// Counting before the frame picks out only the scenes that frame loaded, each noted
			// with the splashes then showing and the whole seconds of game time.
			int count = SceneManager.sceneCount;
			Host.RunFrame();

			for (int i = count; i < SceneManager.sceneCount; i++)
			{
				loaded.Add(SceneManager.GetSceneAt(i).name + (loader.SplashObj[0].activeSelf ? ", splash 0" : "") + (loader.SplashObj[1].activeSelf ? ", splash 1" : "") + ", " + (int)Time.time + " s");
			}
		}

		// The splashes last 2 s and 3 s (World.Loader), so scenes loaded after 2 s fall under
		// splash 1, and the last three arrive at 5 s, the end of both.
		Assert.Equal(new[]
		{
			"MainMenu - Plants, splash 0, 0 s", "MainMenu - Trees, splash 0, 0 s", "Tutorial - 4x4, splash 0, 0 s", "MainMenu - All Plants 4x4, splash 0, 0 s",
			"MainMenu - All Trees 4x4, splash 1, 2 s", "Scene 4x4, splash 1, 5 s", "Animals4x4Safari, splash 1, 5 s", "MainMenu, splash 1, 5 s"
		}, loaded);
		// Destroyed objects compare equal to null, so this checks that the holder and both
		// splashes were destroyed.
		Assert.True(loader.SplashesObj == null && loader.SplashObj.All(splash => splash == null));
		Assert.False(loader.PlayFabControl.LoadDataObj.activeSelf);
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Equal(ThreadPriority.Normal, Application.backgroundLoadingPriority);
	}

	/// <summary>
	/// Only DinoSafariGame here loads the 4x4 world; the assassin edition loads three animal
	/// scenes, and every edition ends with MainMenu.
	/// </summary>
	[Theory]
	[InlineData("DinoSafariGame", true, "AnimalsDinosaur")]
	[InlineData("AssassinGame", false, "AnimalsSafari, AnimalsIceAge, AnimalsDinosaur")]
	[InlineData("TrophyHuntGame", false, "AnimalsTrophy")]
	[InlineData("IceAgeGame", false, "AnimalsIceAge")]
	[InlineData("Safari2Game", false, "AnimalsSafari")]
	[InlineData("Dino2Game", false, "AnimalsDinosaur")]
	public void EachEditionLoadsItsWorldAndAnimals(string edition, bool fourByFour, string animals)
	{
		LoadMainLoop loader = World.Loader(edition);

		for (int frame = 0; frame < 100000 && loader.PlayFabControl.LoadDataObj.activeSelf; frame++)
		{
			Host.RunFrame();
		}

		string loaded = string.Join(", ", Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name));
		Assert.Equal((fourByFour ? World4x4 : WorldPlain) + ", " + animals + ", MainMenu", loaded);
	}

	[Fact]
	public void SceneryStartCopiesMasterLightmapsAndHidesBrokenItems()
	{
		ScenearyItems items = World.Scenery();
		// The tag search finds only active objects, so the tent master, which no field holds, is
		// looked up before the first frame.
		Renderer tentMaster = GameObject.FindGameObjectWithTag("BrokenTentMaster").GetComponent<Renderer>();
		Host.RunFrame();

		foreach (string tag in World.LightmapGroups)
		{
			Transform master = GameObject.FindGameObjectWithTag(tag).transform;

			// Child 0 is the lit one in each group, so children 1 and up, three for boulders and
			// two otherwise, must carry its values.
			for (int i = 1; i < (tag.StartsWith("Boulder") ? 4 : 3); i++)
			{
				AssertLitBy(master.GetChild(0).GetComponent<Renderer>(), master.GetChild(i).gameObject);
			}
		}

		foreach (GameObject shack in items.ShacksBrokenObjs)
		{
			AssertLitBy(items.MasterShackBrokenObj.GetComponent<Renderer>(), shack);
			Assert.False(shack.activeSelf);
		}

		foreach (GameObject tent in items.TentsBrokenObjs)
		{
			AssertLitBy(tentMaster, tent);
			Assert.False(tent.activeSelf);
		}

		Assert.False(items.MasterShackBrokenObj.activeSelf || items.ZipLine.activeSelf);
	}

	static void AssertLitBy(Renderer master, GameObject copy)
	{
		Assert.Equal(master.lightmapIndex, copy.GetComponent<Renderer>().lightmapIndex);
		Assert.Equal(master.lightmapScaleOffset, copy.GetComponent<Renderer>().lightmapScaleOffset);
	}

	[Fact]
	public void SceneryLayoutsPlaceEveryPropFromTheirOwnArrays()
	{
		ScenearyItems items = World.Scenery();
		Host.RunFrame();

		items.ChangeSafariItems();
		AssertLayout(items, "");

		items.ChangeAssassinItems();
		AssertLayout(items, "Island");
	}

	static void AssertLayout(ScenearyItems items, string layout)
	{
		foreach ((string group, int count) in new[] { ("Mound", 24), ("Tent", 13), ("Shack", 7), ("PickShovelTent", 12), ("PickShovelShack", 6) })
		{
			Transform[] transforms = (Transform[])typeof(ScenearyItems).GetField(group + "Transform").GetValue(items);
			// The pick-and-shovel shack's Z rotation field is spelled with a double k, so its name
			// is built apart; the layout prefix still goes in front.
			string rotZ = group == "PickShovelShack" ? "PickShovelShackkRotZ" : group + "RotZ";

			Assert.Equal(count, transforms.Length);

			for (int i = 0; i < count; i++)
			{
				// World gave every float array distinct running values, so a slot placed from the
				// wrong array shows as a mismatch; rotations use the same Euler calculation as the
				// code under test.
				Assert.Equal(new Vector3(Floats(items, layout + group + "X")[i], Floats(items, layout + group + "Y")[i], Floats(items, layout + group + "Z")[i]), transforms[i].position);
				Assert.Equal(Quaternion.Euler(Floats(items, layout + group + "RotX")[i], Floats(items, layout + group + "RotY")[i], Floats(items, layout + rotZ)[i]), transforms[i].rotation);
			}
		}
	}

	/// <summary>
	/// A field name that does not exist gives null from GetField, and GetValue then throws, failing
	/// the test.
	/// </summary>
	static float[] Floats(ScenearyItems items, string name)
	{
		return (float[])typeof(ScenearyItems).GetField(name).GetValue(items);
	}
}
