// Stand-in for the PlayFab client SDK, the sign-in service: signing in with a custom id against
// accounts kept in memory (created on request), and telling whether a player is signed in.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;

namespace PlayFab
{
	public static class PlayFabClientAPI
	{
		static readonly Dictionary<string, string> accounts = new Dictionary<string, string>();

		static string signedIn;

		public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			if (!accounts.TryGetValue(request.CustomId, out string playFabId))
			{
				if (!request.CreateAccount)
				{
					errorCallback(new PlayFabError { ErrorMessage = "User not found" });
					return;
				}

				playFabId = (accounts.Count + 1).ToString("X16");
				accounts[request.CustomId] = playFabId;
			}

			signedIn = playFabId;
			resultCallback(new LoginResult { PlayFabId = playFabId });
		}

		public static bool IsClientLoggedIn()
		{
			return signedIn != null;
		}

		public static void ForgetAllCredentials()
		{
			signedIn = null;
		}
	}

	public class PlayFabError
	{
		public string ErrorMessage;

		public string GenerateErrorReport()
		{
			return ErrorMessage;
		}
	}
}

namespace PlayFab.ClientModels
{
	public class LoginWithCustomIDRequest
	{
		public string CustomId;
		public bool CreateAccount;
	}

	public class LoginResult
	{
		public string PlayFabId;
	}
}
