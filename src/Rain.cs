/*
 * Drives rain intensity frame by frame: while dry and the snow object is inactive, every
 * RainStartCount frames a 1-in-400 roll may start rain; while raining, every RainCountMax frames
 * RainRate climbs by RainRaiseRate (capped at 1) until RainHighLimit, holds until a 1-in-50 roll,
 * then drops by RainLowerRate to 0 and stops. Each change is pushed to RainScript.RainIntensity,
 * and SetUp re-rolls the timings for every shower.
 */
using UnityEngine;

public class Rain : MonoBehaviour
{

	public bool RainAvailable;
	public bool Raining;
	public bool RainMiddle;
	public bool RainReverse;

	public float RainRate;
	public float RainRaiseRate;
	public float RainHighLimit;
	public float RainLowerRate;

	public float RainMiddleRnd;

	public int RainCount;
	public int RainCountMax;
	public int RainStartCount;
	public int RainStartRnd;

	public GameObject SnowObj;

	public DigitalRuby.RainMaker.RainScript RainScript;

	public int HowmanyTimesRained;

	private void Awake()
	{
		SetUp();
	}

	// Update is called once per frame
	void Update()
	{

		if (RainAvailable)
		{
			if (Raining)
			{
				RainCount++;

				if (RainCount >= RainCountMax)
				{
					RainCount = 0;

					if (!RainReverse)
					{
						RainRate += RainRaiseRate;

						if (RainRate > 1f)
						{
							RainRate = 1f;
						}

						RainScript.RainIntensity = RainRate;

						if (RainRate >= RainHighLimit)
						{
							RainMiddle = true;
							RainReverse = true;
						}
					}
					else
					{
						if (RainMiddle)
						{
							// The integer Range excludes its max, so this yields 0..49 and the
							// hold ends with a 1-in-50 chance per step.
							RainMiddleRnd = Random.Range(0, 50);

							if (RainMiddleRnd == 5f)
							{
								RainMiddle = false;
							}
						}
						else
						{

							RainRate -= RainLowerRate;

							if (RainRate <= 0f)
							{
								Raining = false;
								RainCount = 0;
							}

							if (RainRate < 0f)
							{
								RainRate = 0f;
							}

							RainScript.RainIntensity = RainRate;
						}
					}
				}
			}
			else
			{
				if (SnowObj.activeSelf)
				{
					return;
				}

				RainCount++;

				if (RainCount >= RainStartCount)
				{
					RainCount = 0;
					RainStartRnd = Random.Range(0, 400);

					if (RainStartRnd == 50)
					{
						Raining = true;
						// Clears RainReverse, still true from the last shower, so the new shower
						// starts by climbing.
						SetUp();
					}
				}
			}
		}
	}

	void SetUp()
	{
		RainCount = 0;
		RainReverse = false;

		RainStartCount = Random.Range(30, 300);
		RainCountMax = Random.Range(3, 100);
		RainRaiseRate = Random.Range(0.01f, 0.05f);
		RainHighLimit = Random.Range(0.3f, 1f);
		RainLowerRate = Random.Range(0.01f, 0.05f);
	}
}
