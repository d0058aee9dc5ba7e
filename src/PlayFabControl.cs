using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

public class PlayFabControl : MonoBehaviour
{
	// The loading overlay, hidden by LoadMainLoop once the world has loaded.
	public GameObject LoadDataObj;

	// Signs this device in, creating its account if there is none.
	public void Login()
	{
		LoginWithCustomIDRequest request = new LoginWithCustomIDRequest { CustomId = SystemInfo.deviceUniqueIdentifier, CreateAccount = true };

		PlayFabClientAPI.LoginWithCustomID(request,
			result => Debug.Log("PlayFab: signed in as " + result.PlayFabId),
			error => Debug.Log("PlayFab: sign-in failed: " + error.GenerateErrorReport()));
	}
}
