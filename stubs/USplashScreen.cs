// Stand-in for the splash-screen asset's USplashScreen: the list of its splashes, each with the
// seconds it stays up (m_time); showing them is the renderer's part and is not rebuilt.
using UnityEngine;

public class USplashScreen : MonoBehaviour
{
	public Splash[] m_SplashScreens;

	public class Splash
	{
		public float m_time;
	}
}
