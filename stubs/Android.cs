// Stand-in for Unity's bridge to Java on Android (AndroidJavaClass, AndroidJavaObject): a plain
// Android device that answers the Java calls the game makes: the current activity, the UI mode
// service, and that service's current mode type, which the host sets (Host.UiModeType).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string javaClass;
		readonly object value;

		public AndroidJavaObject(string className, params object[] args)
		{
			javaClass = className;
			value = args.Length > 0 ? args[0] : null;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			switch (javaClass + "." + methodName)
			{
				case "android.app.Activity.getSystemService":
					return (T)(object)("uimode".Equals(((AndroidJavaObject)args[0]).value) ? new AndroidJavaObject("android.app.UiModeManager") : null);
				case "android.app.UiModeManager.getCurrentModeType":
					return (T)(object)Host.UiModeType;
			}

			throw new MissingMethodException(javaClass, methodName);
		}

		public T GetStatic<T>(string fieldName)
		{
			switch (javaClass + "." + fieldName)
			{
				case "com.unity3d.player.UnityPlayer.currentActivity":
					return (T)(object)new AndroidJavaObject("android.app.Activity");
				case "android.content.Context.UI_MODE_SERVICE":
					return (T)(object)new AndroidJavaObject("java.lang.String", "uimode");
				case "android.content.res.Configuration.UI_MODE_TYPE_TELEVISION":
					return (T)(object)4;
			}

			throw new MissingFieldException(javaClass, fieldName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
