/*
 * Runs the game's startup sequence. Awake turns the inspector build flags and device checks into
 * runtime platform flags, then sets screen, rotation and cursor. Start runs as a coroutine that
 * loads menu scenery, the game scene and the animal scenes chosen by the game-version flags, one
 * after another and additively. It times these loads against the two splash screen durations. It
 * finishes by activating MainMenu, removing the splash objects and lowering the loading priority
 * and frame rate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadMainLoop : MonoBehaviour
{
	
	public bool				FreeVersion;
	public bool				AllUnlockedVersion;
	[Header("Test Version")]
	public bool				ForceTVVersion;
	
	
	[Header("Only Mobile Version")]
	public bool				MobileVersion;
	
	
	/// <summary>
	/// Awake sets this flag and AndroidTVVersion when an Android build detects a television UI
	/// mode.
	/// </summary>
	[HideInInspector]
	public bool				AmazonTVVersion;
	[HideInInspector]
	public bool				AndroidTVVersion;
	[Header("TV Versions")]
	public bool				IOSTVVersion;
	public bool				TVVersion;
	
	[Header("Mac Versions")]
	public bool				MacVersion;
	
	[Header("FB Versions")]
	public bool				FBVersion;
	public bool				FBWebGLVersion;
	
	[Header("W10 Versions")]
	public bool				Win10Version;
	public bool				Win10MobileVersion;
	public bool				Win10TabletVersion;
	public bool				Win10PCVersion;
	
	[Header("Android Versions")]
	public bool				AndroidVersion;
	public bool				AmazonVersion;
	public bool				AmazonUnderVersion;
	
	[Header("IOS Versions")]
	public bool				UniversalVersion;
	public bool				IphoneVersion;
	public bool				IpadVersion;
	[HideInInspector]
	public bool				AppleWatch;
	public bool				GameCenter;
	
	
	[HideInInspector]
	public bool				ZombieGame;
	[HideInInspector]
	public bool				ZombieFortress;
	[HideInInspector]
	public bool				ZombieDinoGame;
	[HideInInspector]
	public bool				ZombieIceAgeGame;
	[HideInInspector]
	public bool				ZombieSafariGame;
	[HideInInspector]
	public bool				ZombieTrophyGame;
	

	[Header("Game Versions")]
	public bool				AssassinGame;
	public bool				IceAgeGame;
	public bool				Safari2Game;
	public bool				Dino2Game;
	public bool				TrophyHuntGame;
	public bool				DinoSafariGame;
	public bool				Safari4x4Game;

	[HideInInspector]
	public bool				NightTrophyGame;
	[HideInInspector]
	public bool				NightIceAgeGame;	
	[HideInInspector]
	public bool				NightDinoGame;
	[HideInInspector]
	public bool				NightSafariGame;
	[HideInInspector]
	public bool				NightZombieGame;
	
	[Header("Splashes")]
	public GameObject		SplashesObj;
	public GameObject[]		SplashObj;
	
	/// <summary>
	/// Reused for every sequential load, so it only ever holds the most recent operation.
	/// </summary>
	public AsyncOperation	async;
	public USplashScreen	USplashScreen1;
	public USplashScreen	USplashScreen2;
	public PlayFabControl	PlayFabControl;


	void Awake()
	{
		// Keeps loading fast while the splashes are shown; Start puts it back to Normal at the
		// end.
		Application.backgroundLoadingPriority = ThreadPriority.High;
		
		// -1 leaves the frame rate at the platform default until Start caps it at 30.
		Application.targetFrameRate = -1;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = true;
		
		// Only iPad builds allow both landscape orientations; every other build stays on landscape
		// left.
		if(IpadVersion == true)
		{
			Screen.autorotateToLandscapeRight = true;
		}

		else
		{
			Screen.autorotateToLandscapeRight = false;
		}

		// These two are overwritten here, so their inspector values are ignored. They are rebuilt
		// from the other flags below.
		MobileVersion = true;
		TVVersion = false;

		if(FBVersion == true || Win10Version == true ||  MacVersion == true || IOSTVVersion == true)
		{
			MobileVersion = false;
		}

		// A Win10 build on a desktop counts as PC. Any other device counts as Win10 mobile and
		// switches MobileVersion back on.
		if(Win10Version == true)
		{
			if(SystemInfo.deviceType == DeviceType.Desktop)
			{
				Win10PCVersion = true;
			}
			
			else
			{
				Win10MobileVersion = true;
				
				MobileVersion = true;
			}
		}

		if(AndroidVersion == true)
		{
			// Asks Android's UI mode service for the current mode type and compares it with
			// Configuration.UI_MODE_TYPE_TELEVISION.
			AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");		
			AndroidJavaObject activityObject = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");

			AndroidJavaClass contextClass = new AndroidJavaClass ("android.content.Context");		
			AndroidJavaObject UI_MODE_SERVICE = contextClass.GetStatic<AndroidJavaObject> ("UI_MODE_SERVICE");		
			AndroidJavaObject uiModeServiceObject = activityObject.Call<AndroidJavaObject> ("getSystemService", UI_MODE_SERVICE);

			int type = uiModeServiceObject.Call<int> ("getCurrentModeType");

			AndroidJavaClass configurationClass = new AndroidJavaClass ("android.content.res.Configuration");		
			int UI_MODE_TYPE_TELEVISION = configurationClass.GetStatic<int> ("UI_MODE_TYPE_TELEVISION");

			if(UI_MODE_TYPE_TELEVISION == type)
			{
				TVVersion = true;

				MobileVersion = false;
				
				// On a TV, AmazonVersion chooses between the Amazon and Android TV flags.
				if(AmazonVersion == true)
				{
					AmazonTVVersion = true;
				}

				else
				{					
					AndroidTVVersion = true;
				}
			}
			
			else
			{
				TVVersion = false;
			}
		}

		// Comes after detection, so it overrides whatever Android reported.
		if(ForceTVVersion == true)
		{
			TVVersion = true;

			MobileVersion = false;
		}

		// Mac and Win10 PC builds go fullscreen with the cursor hidden and locked.
		if(MacVersion == true || Win10PCVersion == true)
		{
			Screen.fullScreen = true;

			Cursor.visible = false;

			Cursor.lockState = CursorLockMode.Locked;
		}

		useGUILayout = false;
	}

	IEnumerator Start()
	{

		// Additive loading keeps this loader scene alive while the other scenes are added.
		SceneManager.LoadScene("MainMenu - Plants", LoadSceneMode.Additive);
		SceneManager.LoadScene("MainMenu - Trees", LoadSceneMode.Additive);
		
		if(DinoSafariGame == true || Safari4x4Game == true)
		{
			SceneManager.LoadScene("Tutorial - 4x4", LoadSceneMode.Additive);
		}

		// PlayFab login is started only for Android and iOS builds.
		if(AndroidVersion == true || IpadVersion == true || IphoneVersion == true || UniversalVersion == true)
		{
			PlayFabControl.Login();
		}


		
		if(DinoSafariGame == true || Safari4x4Game == true)
		{
			async = SceneManager.LoadSceneAsync("MainMenu - All Plants 4x4", LoadSceneMode.Additive);
		}

		else
		{
			async = SceneManager.LoadSceneAsync("MainMenu - All Plants", LoadSceneMode.Additive);
		}

		// Each yield on an AsyncOperation pauses the coroutine until that load completes.
		yield return async;
		
		
		// Assumes USplashScreen1 has at least one splash entry; its time sets how long the first
		// splash stays up.
		yield return new WaitForSeconds(USplashScreen1.m_SplashScreens[0].m_time);


		if(DinoSafariGame == true || Safari4x4Game == true)
		{
			async = SceneManager.LoadSceneAsync("MainMenu - All Trees 4x4", LoadSceneMode.Additive);
		}

		else
		{
			async = SceneManager.LoadSceneAsync("MainMenu - All Trees", LoadSceneMode.Additive);
		}
		
		yield return async;
		
		// SplashObj needs at least two entries. This swaps the first splash out for the second.
		SplashObj[0].SetActive(false);
		
		SplashObj[1].SetActive(true);
		
		
		yield return new WaitForSeconds(USplashScreen2.m_SplashScreens[0].m_time);	


		if( DinoSafariGame == true || Safari4x4Game == true)
		{
			async = SceneManager.LoadSceneAsync("Scene 4x4", LoadSceneMode.Additive);
		}

		else
		{
			async = SceneManager.LoadSceneAsync("Scene", LoadSceneMode.Additive);
		}

		yield return async;
		
		
		// Each flag adds its own animal scenes, so several true flags can load the same scene
		// twice. For example, AssassinGame plus IceAgeGame loads AnimalsIceAge twice.
		if(AssassinGame == true)
		{
			async = SceneManager.LoadSceneAsync("AnimalsSafari", LoadSceneMode.Additive);
			
			yield return async;
			
			
			async = SceneManager.LoadSceneAsync("AnimalsIceAge", LoadSceneMode.Additive);
			
			yield return async;
			
			
			async = SceneManager.LoadSceneAsync("AnimalsDinosaur", LoadSceneMode.Additive);

			yield return async;
		}
		
		
		if(TrophyHuntGame == true || ZombieTrophyGame == true)
		{
			async = SceneManager.LoadSceneAsync("AnimalsTrophy", LoadSceneMode.Additive);
			
			yield return async;
		}
		
		if(IceAgeGame == true || ZombieIceAgeGame == true)
		{
			async = SceneManager.LoadSceneAsync("AnimalsIceAge", LoadSceneMode.Additive);
			
			yield return async;
		}
		
		if(Safari2Game == true || ZombieSafariGame == true)
		{
			async = SceneManager.LoadSceneAsync("AnimalsSafari", LoadSceneMode.Additive);
			
			yield return async;
		}
		
		if(Dino2Game == true || ZombieDinoGame == true || DinoSafariGame == true)
		{
			async = SceneManager.LoadSceneAsync("AnimalsDinosaur", LoadSceneMode.Additive);
			
			yield return async;
		}

		if(Safari4x4Game == true)
		{
			async = SceneManager.LoadSceneAsync("Animals4x4Safari", LoadSceneMode.Additive);
			
			yield return async;
		}
		
		
		// With activation turned off, loading stops at progress 0.9. The loop then allows
		// activation and waits until isDone.
		AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("MainMenu", LoadSceneMode.Additive);
		
		asyncOperation.allowSceneActivation = false;
		
		while(!asyncOperation.isDone)
		{
			if(asyncOperation.progress >= 0.9f)
			{
				asyncOperation.allowSceneActivation = true;
			}
			
			yield return null;
		}
		
		
		// Splash objects are destroyed only after MainMenu has activated.
		Destroy(SplashesObj);
		
		
		foreach(GameObject i in SplashObj)
		{
			Destroy(i);
		}
		
		
		// Hides the loading object held by PlayFabControl.
		PlayFabControl.LoadDataObj.SetActive(false);
		

		Application.backgroundLoadingPriority = ThreadPriority.Normal;

		// Caps the frame rate at 30 once all loading has finished.
		Application.targetFrameRate = 30;
	}
	
}
