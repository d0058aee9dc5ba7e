// The host: plays Unity's part for the game's scripts. It builds the scenes' objects (World.cs),
// runs frames through the stand-in's player loop, delivers a key press, trigger contacts and the
// button calls, and prints what the scripts did.
// Start: dotnet run --project example -- Safari4x4Game AndroidVersion
using System;
using System.Linq;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main(string[] args)
	{
		// Each argument must name a public bool field of LoadMainLoop, which World.Loader sets
		// true; an unknown name gives a null field, and the set-up throws.
		LoadMainLoop loader = World.Loader(args);

		// The first frame runs Awake, then Start, for the new components, so the flags and screen
		// settings printed next are those left after Awake, not the Inspector's.
		Host.RunFrame();

		foreach (string flag in World.PlatformFlags)
		{
			Console.WriteLine(flag + ": " + typeof(LoadMainLoop).GetField(flag).GetValue(loader));
		}

		Console.WriteLine("Screen.autorotateToLandscapeRight: " + Screen.autorotateToLandscapeRight);
		Console.WriteLine("Screen.fullScreen: " + Screen.fullScreen);
		Console.WriteLine("Cursor.lockState: " + Cursor.lockState);

		// shown carries across frames, so each loaded scene is printed once; splashZero stays true
		// until the change from splash 0 has been reported.
		int shown = 0;
		bool splashZero = true;

		for (int frame = 0; frame < 100000; frame++)
		{
			for (; shown < SceneManager.sceneCount; shown++)
			{
				Console.WriteLine("Scene loaded: " + SceneManager.GetSceneAt(shown).name);
			}

			if (splashZero && !loader.SplashObj[0].activeSelf)
			{
				Console.WriteLine("Splash 0 hidden, splash 1 shown: " + loader.SplashObj[1].activeSelf + " (at " + Time.time.ToString("0.00") + " s)");
				splashZero = false;
			}

			// The loading overlay going inactive marks the end of the load, so the loop stops
			// before running another frame.
			if (!loader.PlayFabControl.LoadDataObj.activeSelf)
			{
				break;
			}

			Host.RunFrame();
		}

		Console.WriteLine("Signed in with PlayFab: " + PlayFabClientAPI.IsClientLoggedIn());
		// Destroyed objects compare equal to null, so this reads true once the holder and both
		// splashes are destroyed.
		Console.WriteLine("Splashes destroyed: " + (loader.SplashesObj == null && loader.SplashObj.All(s => s == null)));
		Console.WriteLine("Loading overlay shown: " + loader.PlayFabControl.LoadDataObj.activeSelf);
		Console.WriteLine("Frame rate: " + Application.targetFrameRate + ", loading priority: " + Application.backgroundLoadingPriority);

		ScenearyItems scenery = World.Scenery();

		Host.RunFrame();

		// Boulder_AMaster is the third lightmap group, so World gave its child 0 lightmap 3 and
		// scale-offset (0.25, 0.25, 0.15, 0.50); child 3, the last of four, began at index 0, so
		// these values show what reached it.
		Renderer sibling = GameObject.FindGameObjectWithTag("Boulder_AMaster").transform.GetChild(3).GetComponent<Renderer>();
		Console.WriteLine("Boulder_A sibling lightmap: index " + sibling.lightmapIndex + ", scale-offset " + sibling.lightmapScaleOffset);
		Console.WriteLine("Broken shacks and tents hidden again: " + !scenery.ShacksBrokenObjs.Concat(scenery.TentsBrokenObjs).Any(o => o.activeSelf));

		scenery.ChangeSafariItems();
		Console.WriteLine("Safari layout: mound 0 at " + scenery.MoundTransform[0].position + ", pick-and-shovel shack 5 at " + scenery.PickShovelShackTransform[5].position);

		scenery.ChangeAssassinItems();
		Console.WriteLine("Assassin layout: mound 0 at " + scenery.MoundTransform[0].position + ", pick-and-shovel shack 5 at " + scenery.PickShovelShackTransform[5].position);

		Rain rain = World.Rain(true);
		string phase = "";

		for (int frame = 0; frame < 1000000 && rain.Raining; frame++)
		{
			// Not reversing means swelling; reversing with RainMiddle set means holding, otherwise
			// fading.
			string now = !rain.RainReverse ? "swells" : rain.RainMiddle ? "holds" : "fades";
			float before = rain.RainScript.RainIntensity;

			if (now != phase)
			{
				Console.Write((phase == "" ? "" : Environment.NewLine) + "Rain " + now + " (" + before.ToString("0.00") + "):");
				phase = now;
			}

			Host.RunFrame();

			if (rain.RainScript.RainIntensity != before)
			{
				Console.Write(" " + rain.RainScript.RainIntensity.ToString("0.00"));
			}
		}

		Console.WriteLine(Environment.NewLine + "Rain stops: Raining " + rain.Raining + ", RainIntensity " + rain.RainScript.RainIntensity);

		var canyon = World.Canyon();

		// The key counts only during the next frame: RunFrame empties the pressed keys at its end.
		Host.PressKey("4");
		Host.RunFrame();
		Console.WriteLine("Key 4: the animal received " + string.Join(", ", canyon.Animal.Received));

		canyon.Animal.Received.Clear();
		// The player loop delivers no contacts, so the host calls the trigger itself.
		canyon.Run.OnTriggerEnter(canyon.Jeep);
		Console.WriteLine("JeepCanyon enters CanyonRun: the animal received " + string.Join(", ", canyon.Animal.Received));

		canyon.Animal.Received.Clear();
		canyon.Off.OnTriggerEnter(canyon.Jeep);
		Console.WriteLine("JeepCanyon enters CanyonRunOff: the animal received " + string.Join(", ", canyon.Animal.Received));

		Book book = World.Book();

		Host.RunFrame();

		// FirstOrDefault gives null, printed as nothing, when none of the three clips is playing.
		foreach (Action press in new Action[] { book.OpenBook, book.CloseBook, book.PuzzleBook })
		{
			press();
			Console.WriteLine(press.Method.Name + ": playing " + new[] { "Open", "Close", "BookPuzzle" }.FirstOrDefault(book.BookAni.IsPlaying));
		}
	}
}
