// Stand-in for the Rain Maker asset's RainScript, a renderer effect that draws the rain: it keeps
// the intensity (0 to 1) that the game sets; the drawing is not rebuilt.
namespace DigitalRuby.RainMaker
{
	public class RainScript : UnityEngine.MonoBehaviour
	{
		public float RainIntensity;
	}
}
