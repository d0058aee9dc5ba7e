// The host's set-up: the objects that the game's scenes would hold (the scenes themselves are not
// written), with the real components from src/ and the stand-ins, and their Inspector fields set.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class World
{
	public static readonly string[] PlatformFlags = { "MobileVersion", "TVVersion", "Win10PCVersion", "Win10MobileVersion", "AndroidTVVersion", "AmazonTVVersion" };

	public static readonly string[] LightmapGroups = { "RockFaceSmushedMaster", "Roots_MasterLOD0", "Boulder_AMaster", "Boulder_BMaster", "Boulder_CMaster" };

	// Each flag names a public bool field of LoadMainLoop that is set true, as a build's Inspector would.
	public static LoadMainLoop Loader(params string[] flags)
	{
		GameObject[] splash = { Splash(2f), Splash(3f) };
		splash[1].SetActive(false);

		PlayFabControl playFab = new GameObject("PlayFab").AddComponent<PlayFabControl>();
		playFab.LoadDataObj = new GameObject("LoadData");

		LoadMainLoop loader = new GameObject("LoadMainLoop").AddComponent<LoadMainLoop>();
		loader.SplashesObj = new GameObject("Splashes");
		loader.SplashObj = splash;
		loader.USplashScreen1 = splash[0].GetComponent<USplashScreen>();
		loader.USplashScreen2 = splash[1].GetComponent<USplashScreen>();
		loader.PlayFabControl = playFab;

		foreach (string flag in flags)
		{
			typeof(LoadMainLoop).GetField(flag).SetValue(loader, true);
		}

		return loader;
	}

	static GameObject Splash(float seconds)
	{
		GameObject splash = new GameObject("Splash");
		splash.AddComponent<USplashScreen>().m_SplashScreens = new[] { new USplashScreen.Splash { m_time = seconds } };
		return splash;
	}

	// Masters carry baked lightmap values; their siblings and the broken shacks and tents have none
	// yet. Every layout array gets its own values, and every layout slot its own transform.
	public static ScenearyItems Scenery()
	{
		ScenearyItems items = new GameObject("ScenearyItems").AddComponent<ScenearyItems>();
		items.ZipLine = new GameObject("ZipLine");

		int lightmap = 1;

		foreach (string tag in LightmapGroups)
		{
			GameObject master = new GameObject(tag) { tag = tag };

			for (int i = 0; i < (tag.StartsWith("Boulder") ? 4 : 3); i++)
			{
				Lit("Untagged", i == 0 ? lightmap++ : 0).transform.parent = master.transform;
			}
		}

		items.MasterShackBrokenObj = Lit("Metal_Shack_A_BrokenMaster", lightmap++).gameObject;
		items.ShacksBrokenObjs = new[] { Lit("Metal_Shack_A_Broken", 0).gameObject, Lit("Metal_Shack_A_Broken", 0).gameObject };
		Lit("BrokenTentMaster", lightmap++);
		items.TentsBrokenObjs = new[] { Lit("BrokenTent", 0).gameObject, Lit("BrokenTent", 0).gameObject };

		foreach (GameObject broken in new[] { items.ShacksBrokenObjs[0], items.ShacksBrokenObjs[1], items.TentsBrokenObjs[0], items.TentsBrokenObjs[1] })
		{
			broken.SetActive(false);
		}

		float value = 1f;

		foreach (FieldInfo field in typeof(ScenearyItems).GetFields())
		{
			if (field.GetValue(items) is Transform[] transforms)
			{
				for (int i = 0; i < transforms.Length; i++)
				{
					transforms[i] = new GameObject(field.Name + " " + i).transform;
				}
			}

			if (field.GetValue(items) is float[] values)
			{
				for (int i = 0; i < values.Length; i++)
				{
					values[i] = value++;
				}
			}
		}

		return items;
	}

	static Renderer Lit(string tag, int lightmap)
	{
		GameObject lit = new GameObject(tag);
		lit.tag = tag;

		Renderer renderer = lit.AddComponent<Renderer>();
		renderer.lightmapIndex = lightmap;
		renderer.lightmapScaleOffset = new Vector4(0.25f, 0.25f, 0.05f * lightmap, 0.5f);
		return renderer;
	}

	public static Rain Rain(bool raining)
	{
		Rain rain = new GameObject("Rain").AddComponent<Rain>();
		rain.RainAvailable = true;
		rain.Raining = raining;
		rain.SnowObj = new GameObject("Snow");
		rain.SnowObj.SetActive(false);
		rain.RainScript = new GameObject("RainMaker").AddComponent<DigitalRuby.RainMaker.RainScript>();
		return rain;
	}

	// The two canyon triggers share the animals; the jeep's collider is tagged "JeepCanyon".
	public static (CanyonRun Run, CanyonRunOff Off, Collider Jeep, AnimalReceiver Animal) Canyon()
	{
		GameObject animals = new GameObject("Animals");
		GameObject animal = new GameObject("Lion");
		animal.transform.parent = animals.transform;

		CanyonRun run = Trigger("CanyonRun").AddComponent<CanyonRun>();
		run.AnimalsObj = animals;

		CanyonRunOff off = Trigger("CanyonRunOff").AddComponent<CanyonRunOff>();
		off.AnimalsObj = animals;

		Collider jeep = Trigger("Jeep").GetComponent<Collider>();
		jeep.gameObject.tag = "JeepCanyon";

		return (run, off, jeep, animal.AddComponent<AnimalReceiver>());
	}

	static GameObject Trigger(string name)
	{
		GameObject trigger = new GameObject(name);
		trigger.AddComponent<Collider>();
		return trigger;
	}

	public static Book Book()
	{
		Book book = new GameObject("Book").AddComponent<Book>();
		book.BookAni = book.gameObject.AddComponent<Animation>();

		foreach (string clip in new[] { "Open", "Close", "BookPuzzle" })
		{
			book.BookAni.AddClip(new AnimationClip(), clip);
		}

		return book;
	}
}

// Stands for the animals' scripts, which live in scenes that are not written: it notes each canyon
// message that reaches it.
public class AnimalReceiver : MonoBehaviour
{
	public List<string> Received = new List<string>();

	void CanyonOn(int value)
	{
		Received.Add("CanyonOn(" + value + ")");
	}

	void CanyonOff(int value)
	{
		Received.Add("CanyonOff(" + value + ")");
	}
}
