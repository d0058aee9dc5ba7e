/*
 * Prepares scenery at startup and switches it between two layouts. Start hides the zip line and,
 * for each tagged group, copies the baked lightmap index and UV scale-offset from one master
 * renderer onto its siblings so they share the same baked lighting; the broken pieces are briefly
 * enabled so the tag searches can find them. ChangeSafariItems and ChangeAssassinItems place the
 * same mound, tent, shack and pick-shovel transforms at one of two sets of per-index coordinates,
 * so the layout reflects whichever was called last.
 */
using UnityEngine;

public class ScenearyItems : MonoBehaviour
{
	public GameObject LowQualityObj;
	public GameObject HighQualityObj;

	public GameObject WholeSceneObj;

	/// <summary>
	/// Scratch holders reused by each tag search in Start; their contents only matter inside the
	/// block that just assigned them.
	/// </summary>
	private GameObject GameObj;
	private GameObject[] GameObjs;

	/// <summary>
	/// Renderer whose lightmap data is copied; it is reassigned per group, and per parent in the
	/// child-based loops, so it ends holding the last master seen.
	/// </summary>
	private Renderer OurMasterRenderer;

	public GameObject SFXObj;

	[Header("Cages")]
	public GameObject Cages;

	[Header("Zip Line")]
	public GameObject ZipLine;

	public Renderer ZipLineRenderer;

	[Header("Tutorial Boxes")]
	public GameObject TutorialBoxesObj;

	public Renderer[] TutorialBoxesRenderer;

	[Header("Shack Gun Clips")]
	public GameObject[] ShackGunClipObj = new GameObject[35];

	[Header("Shack Gas Cans")]
	public GameObject[] ShackGasCanObj = new GameObject[35];

	[Header("Shack Medi Kits")]
	public GameObject[] ShackMediKitObj = new GameObject[21];

	[Header("Shack Quest Scrolls")]
	public GameObject[] ShackQuestScrollObj = new GameObject[28];

	[Header("Shack Tent Gun Clips")]
	public GameObject[] SupplyTentGunClipObj = new GameObject[91];

	[Header("Supply Tent Gas Cans")]
	public GameObject[] SupplyTentGasCanObj = new GameObject[91];

	[Header("Supply Tent Medi Kits")]
	public GameObject[] SupplyTentMediKitObj = new GameObject[39];

	[Header("Supply Tent Quest Scrolls")]
	public GameObject[] SupplyTentQuestScrollObj = new GameObject[52];

	[Header("Meerkat Mounds")]
	public GameObject[] MeerkatMounds = new GameObject[40];

	[Header("Build Quest")]
	public GameObject[] BuildItemOn = new GameObject[70];
	public GameObject[] BuildItemOff = new GameObject[70];
	public GameObject[] BuildIPickAxeObj = new GameObject[70];
	public GameObject[] BuildChainObj = new GameObject[70];


	[Header("Tents")]
	public GameObject[] TentsObjs;

	public GameObject[] TentsBrokenObjs;

	[Header("Shacks")]
	public GameObject MasterShackBrokenObj;

	public GameObject[] ShacksObjs;
	public GameObject[] ShacksBrokenObjs;

	[Header("Monkey Branches")]
	public Transform[] BranchSpawnTransform;

	[Header("Hives Branches")]
	public GameObject DinoHives;
	public GameObject MeerkatMoundsObj;
	public GameObject SafariBranches;

	/// <summary>
	/// Layout targets shared by both Change methods: index i of each Transform array pairs with
	/// index i of the matching X, Y, Z and RotX, RotY, RotZ arrays, whose values are world position
	/// and Euler angles in degrees.
	/// </summary>
	[Header("4x4 Dinosaur/Safari Type Scene")]
	public Transform[] MoundTransform = new Transform[24];
	public float[] MoundX = new float[24];
	public float[] MoundY = new float[24];
	public float[] MoundZ = new float[24];

	public float[] MoundRotX = new float[24];
	public float[] MoundRotY = new float[24];
	public float[] MoundRotZ = new float[24];

	public Transform[] TentTransform = new Transform[13];
	public float[] TentX = new float[13];
	public float[] TentY = new float[13];
	public float[] TentZ = new float[13];

	public float[] TentRotX = new float[13];
	public float[] TentRotY = new float[13];
	public float[] TentRotZ = new float[13];

	public Transform[] ShackTransform = new Transform[7];
	
	public float[] ShackX = new float[7];
	public float[] ShackY = new float[7];
	public float[] ShackZ = new float[7];

	public float[] ShackRotX = new float[7];
	public float[] ShackRotY = new float[7];
	public float[] ShackRotZ = new float[7];

	public Transform[] PickShovelTentTransform = new Transform[12];

	public float[] PickShovelTentX = new float[12];
	public float[] PickShovelTentY = new float[12];
	public float[] PickShovelTentZ = new float[12];

	public float[] PickShovelTentRotX = new float[12];
	public float[] PickShovelTentRotY = new float[12];
	public float[] PickShovelTentRotZ = new float[12];

	public Transform[] PickShovelShackTransform = new Transform[6];

	public float[] PickShovelShackX = new float[6];
	public float[] PickShovelShackY = new float[6];
	public float[] PickShovelShackZ = new float[6];

	public float[] PickShovelShackRotX = new float[6];
	public float[] PickShovelShackRotY = new float[6];
	public float[] PickShovelShackkRotZ = new float[6];

	/// <summary>
	/// Class-level loop counter used by both Change methods; it is left at 6 after either finishes.
	/// </summary>
	private int iLoop;

	/// <summary>
	/// Second coordinate set with the same index layout as the arrays above, read only by
	/// ChangeAssassinItems.
	/// </summary>
	[Header("Assassin Type Scene")]
	public float[] IslandMoundX = new float[24];
	public float[] IslandMoundY = new float[24];
	public float[] IslandMoundZ = new float[24];

	public float[] IslandMoundRotX = new float[24];
	public float[] IslandMoundRotY = new float[24];
	public float[] IslandMoundRotZ = new float[24];

	public float[] IslandTentX = new float[13];
	public float[] IslandTentY = new float[13];
	public float[] IslandTentZ = new float[13];

	public float[] IslandTentRotX = new float[13];
	public float[] IslandTentRotY = new float[13];
	public float[] IslandTentRotZ = new float[13];

	public float[] IslandShackX = new float[7];
	public float[] IslandShackY = new float[7];
	public float[] IslandShackZ = new float[7];

	public float[] IslandShackRotX = new float[7];
	public float[] IslandShackRotY = new float[7];
	public float[] IslandShackRotZ = new float[7];

	public float[] IslandPickShovelTentX = new float[12];
	public float[] IslandPickShovelTentY = new float[12];
	public float[] IslandPickShovelTentZ = new float[12];

	public float[] IslandPickShovelTentRotX = new float[12];
	public float[] IslandPickShovelTentRotY = new float[12];
	public float[] IslandPickShovelTentRotZ = new float[12];

	public float[] IslandPickShovelShackX = new float[6];
	public float[] IslandPickShovelShackY = new float[6];
	public float[] IslandPickShovelShackZ = new float[6];

	public float[] IslandPickShovelShackRotX = new float[6];
	public float[] IslandPickShovelShackRotY = new float[6];
	public float[] IslandPickShovelShackkRotZ = new float[6];

	// Use this for initialization
	void Start ()
	{
		// The zip line is hidden at startup; this class never re-enables it.
		ZipLine.SetActive(false);

		// For each tagged parent, child 0 is the master and children 1 and 2 copy its lightmap
		// data, so each parent needs at least three children with a Renderer.
		GameObjs = GameObject.FindGameObjectsWithTag("RockFaceSmushedMaster");

		foreach (GameObject Go in GameObjs)
		{
			OurMasterRenderer = Go.transform.GetChild(0).transform.GetComponent<Renderer>();

			Renderer Renderer2 = Go.transform.GetChild(1).transform.GetComponent<Renderer>();
			Renderer Renderer3 = Go.transform.GetChild(2).transform.GetComponent<Renderer>();

			// lightmapIndex picks which baked lightmap texture the renderer samples and
			// lightmapScaleOffset maps its UVs into that texture's region; copying both makes the
			// child reuse the master's bake.
			Renderer2.lightmapIndex = OurMasterRenderer.lightmapIndex;
			Renderer2.lightmapScaleOffset = OurMasterRenderer.lightmapScaleOffset;

			Renderer3.lightmapIndex = OurMasterRenderer.lightmapIndex;
			Renderer3.lightmapScaleOffset = OurMasterRenderer.lightmapScaleOffset;
		}

		// Shacks
		for (int ii = 0; ii < ShacksBrokenObjs.Length; ii++)
		{
			// Broken shacks are switched on first because tag searches only return active objects;
			// after the copy they are switched off again.
			ShacksBrokenObjs[ii].SetActive(true);
		}

		GameObjs = GameObject.FindGameObjectsWithTag("Metal_Shack_A_Broken");

		// One master supplies the lightmap data for every tagged broken shack; it must be active
		// here, or the search yields null and the GetComponent call below throws.
		GameObj = GameObject.FindGameObjectWithTag("Metal_Shack_A_BrokenMaster");

		OurMasterRenderer = GameObj.GetComponent<Renderer>();

		foreach (GameObject Go in GameObjs)
		{
			Renderer Renderer2 = Go.GetComponent<Renderer>(); 

			// Every tagged broken shack, whatever its own bake, takes the single master's lightmap
			// slot and offset.
			Renderer2.lightmapIndex = OurMasterRenderer.lightmapIndex;
			Renderer2.lightmapScaleOffset = OurMasterRenderer.lightmapScaleOffset;
		}

		// The master and all copies are hidden again once they hold the master's lightmap data.
		MasterShackBrokenObj.SetActive(false);

		for (int ii = 0; ii < ShacksBrokenObjs.Length; ii++)
		{
			ShacksBrokenObjs[ii].SetActive(false);
		}

		// Tents

		for (int ii = 0; ii < TentsBrokenObjs.Length; ii++)
		{
			// Same enable, copy, disable sequence as the shacks, using the tent tags.
			TentsBrokenObjs[ii].SetActive(true);
		}

		GameObjs = GameObject.FindGameObjectsWithTag("BrokenTent");

		GameObj = GameObject.FindGameObjectWithTag("BrokenTentMaster");

		OurMasterRenderer = GameObj.GetComponent<Renderer>();

		foreach (GameObject Go in GameObjs)
		{
			Renderer Renderer2 = Go.GetComponent<Renderer>();

			Renderer2.lightmapIndex = OurMasterRenderer.lightmapIndex;
			Renderer2.lightmapScaleOffset = OurMasterRenderer.lightmapScaleOffset;
		}
		for (int ii = 0; ii < TentsBrokenObjs.Length; ii++)
		{
			TentsBrokenObjs[ii].SetActive(false);
		}

		// Same three-child pattern as the first group: child 0 is the master for children 1 and 2.
		GameObjs = GameObject.FindGameObjectsWithTag("Roots_MasterLOD0");

		foreach (GameObject Go in GameObjs)
		{
			OurMasterRenderer = Go.transform.GetChild(0).transform.GetComponent<Renderer>();

			Renderer Renderer2 = Go.transform.GetChild(1).transform.GetComponent<Renderer>();
			Renderer Renderer3 = Go.transform.GetChild(2).transform.GetComponent<Renderer>();

			Renderer2.lightmapIndex = OurMasterRenderer.lightmapIndex;
			Renderer2.lightmapScaleOffset = OurMasterRenderer.lightmapScaleOffset;

			Renderer3.lightmapIndex = OurMasterRenderer.lightmapIndex;
			Renderer3.lightmapScaleOffset = OurMasterRenderer.lightmapScaleOffset;
		}

		// These tagged groups use four children: child 0 is the master and children 1 to 3 copy
		// from it, so each parent needs at least four.
		GameObjs = GameObject.FindGameObjectsWithTag("Boulder_AMaster");

		foreach (GameObject Go in GameObjs)
		{
			OurMasterRenderer = Go.transform.GetChild(0).transform.GetComponent<Renderer>();

			Renderer Renderer2 = Go.transform.GetChild(1).transform.GetComponent<Renderer>();
			Renderer Renderer3 = Go.transform.GetChild(2).transform.GetComponent<Renderer>();
			Renderer Renderer4 = Go.transform.GetChild(3).transform.GetComponent<Renderer>();

			Renderer2.lightmapIndex = OurMasterRenderer.lightmapIndex;
			Renderer2.lightmapScaleOffset = OurMasterRenderer.lightmapScaleOffset;

			Renderer3.lightmapIndex = OurMasterRenderer.lightmapIndex;
			Renderer3.lightmapScaleOffset = OurMasterRenderer.lightmapScaleOffset;

			Renderer4.lightmapIndex = OurMasterRenderer.lightmapIndex;
			Renderer4.lightmapScaleOffset = OurMasterRenderer.lightmapScaleOffset;
		}

		// Same four-child copy as above for this tag.
		GameObjs = GameObject.FindGameObjectsWithTag("Boulder_BMaster");

		foreach (GameObject Go in GameObjs)
		{
			OurMasterRenderer = Go.transform.GetChild(0).transform.GetComponent<Renderer>();

			Renderer Renderer2 = Go.transform.GetChild(1).transform.GetComponent<Renderer>();
			Renderer Renderer3 = Go.transform.GetChild(2).transform.GetComponent<Renderer>();
			Renderer Renderer4 = Go.transform.GetChild(3).transform.GetComponent<Renderer>();

			Renderer2.lightmapIndex = OurMasterRenderer.lightmapIndex;
			Renderer2.lightmapScaleOffset = OurMasterRenderer.lightmapScaleOffset;

			Renderer3.lightmapIndex = OurMasterRenderer.lightmapIndex;
			Renderer3.lightmapScaleOffset = OurMasterRenderer.lightmapScaleOffset;

			Renderer4.lightmapIndex = OurMasterRenderer.lightmapIndex;
			Renderer4.lightmapScaleOffset = OurMasterRenderer.lightmapScaleOffset;
		}

		GameObjs = GameObject.FindGameObjectsWithTag("Boulder_CMaster");

		foreach (GameObject Go in GameObjs)
		{
			OurMasterRenderer = Go.transform.GetChild(0).transform.GetComponent<Renderer>();

			Renderer Renderer2 = Go.transform.GetChild(1).transform.GetComponent<Renderer>();
			Renderer Renderer3 = Go.transform.GetChild(2).transform.GetComponent<Renderer>();
			Renderer Renderer4 = Go.transform.GetChild(3).transform.GetComponent<Renderer>();

			Renderer2.lightmapIndex = OurMasterRenderer.lightmapIndex;
			Renderer2.lightmapScaleOffset = OurMasterRenderer.lightmapScaleOffset;

			Renderer3.lightmapIndex = OurMasterRenderer.lightmapIndex;
			Renderer3.lightmapScaleOffset = OurMasterRenderer.lightmapScaleOffset;

			Renderer4.lightmapIndex = OurMasterRenderer.lightmapIndex;
			Renderer4.lightmapScaleOffset = OurMasterRenderer.lightmapScaleOffset;
		}
	}

	/// <summary>
	/// Moves every layout transform to the safari coordinates. Example: with MoundX[3] = 10,
	/// MoundY[3] = 2, MoundZ[3] = -5 and MoundRotY[3] = 90, MoundTransform[3] ends at (10, 2, -5),
	/// turned 90 degrees about Y.
	/// </summary>
	public void ChangeSafariItems()
	{
		// Loop bounds are fixed at 24, 13, 7, 12 and 6, matching the default array sizes; every
		// Transform and coordinate array must hold at least that many entries, and none of the
		// transforms may be null.
		for (iLoop = 0; iLoop < 24; iLoop++)
		{
			MoundTransform[iLoop].position = new Vector3(MoundX[iLoop], MoundY[iLoop], MoundZ[iLoop]);
			// Quaternion.Euler applies the Z, then X, then Y rotation, so the three angles do not
			// act as independent turns in any order.
			MoundTransform[iLoop].rotation = Quaternion.Euler(MoundRotX[iLoop], MoundRotY[iLoop], MoundRotZ[iLoop]);
		}

		for (iLoop = 0; iLoop < 13; iLoop++)
		{
			TentTransform[iLoop].position = new Vector3(TentX[iLoop], TentY[iLoop], TentZ[iLoop]);
			TentTransform[iLoop].rotation = Quaternion.Euler(TentRotX[iLoop], TentRotY[iLoop], TentRotZ[iLoop]);
		}

		for (iLoop = 0; iLoop < 7; iLoop++)
		{
			ShackTransform[iLoop].position = new Vector3(ShackX[iLoop], ShackY[iLoop], ShackZ[iLoop]);
			ShackTransform[iLoop].rotation = Quaternion.Euler(ShackRotX[iLoop], ShackRotY[iLoop], ShackRotZ[iLoop]);
		}

		for (iLoop = 0; iLoop < 12; iLoop++)
		{
			PickShovelTentTransform[iLoop].position = new Vector3(PickShovelTentX[iLoop], PickShovelTentY[iLoop], PickShovelTentZ[iLoop]);
			PickShovelTentTransform[iLoop].rotation = Quaternion.Euler(PickShovelTentRotX[iLoop], PickShovelTentRotY[iLoop], PickShovelTentRotZ[iLoop]);
		}

		for (iLoop = 0; iLoop < 6; iLoop++)
		{
			PickShovelShackTransform[iLoop].position = new Vector3(PickShovelShackX[iLoop], PickShovelShackY[iLoop], PickShovelShackZ[iLoop]);
			PickShovelShackTransform[iLoop].rotation = Quaternion.Euler(PickShovelShackRotX[iLoop], PickShovelShackRotY[iLoop], PickShovelShackkRotZ[iLoop]);
		}
	}

	/// <summary>
	/// Moves the same transforms to the Island coordinate set; whichever Change method ran last
	/// decides the layout, and no field records which one that was.
	/// </summary>
	public void ChangeAssassinItems()
	{
		// Bounds match ChangeSafariItems, so the Island arrays need the same lengths.
		for (iLoop = 0; iLoop < 24; iLoop++)
		{
			// Position and rotation are both overwritten, so no part of the previous layout's pose
			// survives.
			MoundTransform[iLoop].position = new Vector3(IslandMoundX[iLoop], IslandMoundY[iLoop], IslandMoundZ[iLoop]);
			MoundTransform[iLoop].rotation = Quaternion.Euler(IslandMoundRotX[iLoop], IslandMoundRotY[iLoop], IslandMoundRotZ[iLoop]);
		}

		for (iLoop = 0; iLoop < 13; iLoop++)
		{
			TentTransform[iLoop].position = new Vector3(IslandTentX[iLoop], IslandTentY[iLoop], IslandTentZ[iLoop]);
			TentTransform[iLoop].rotation = Quaternion.Euler(IslandTentRotX[iLoop], IslandTentRotY[iLoop], IslandTentRotZ[iLoop]);
		}

		for (iLoop = 0; iLoop < 7; iLoop++)
		{
			ShackTransform[iLoop].position = new Vector3(IslandShackX[iLoop], IslandShackY[iLoop], IslandShackZ[iLoop]);
			ShackTransform[iLoop].rotation = Quaternion.Euler(IslandShackRotX[iLoop], IslandShackRotY[iLoop], IslandShackRotZ[iLoop]);
		}

		for (iLoop = 0; iLoop < 12; iLoop++)
		{
			PickShovelTentTransform[iLoop].position = new Vector3(IslandPickShovelTentX[iLoop], IslandPickShovelTentY[iLoop], IslandPickShovelTentZ[iLoop]);
			PickShovelTentTransform[iLoop].rotation = Quaternion.Euler(IslandPickShovelTentRotX[iLoop], IslandPickShovelTentRotY[iLoop], IslandPickShovelTentRotZ[iLoop]);
		}

		for (iLoop = 0; iLoop < 6; iLoop++)
		{
			PickShovelShackTransform[iLoop].position = new Vector3(IslandPickShovelShackX[iLoop], IslandPickShovelShackY[iLoop], IslandPickShovelShackZ[iLoop]);
			PickShovelShackTransform[iLoop].rotation = Quaternion.Euler(IslandPickShovelShackRotX[iLoop], IslandPickShovelShackRotY[iLoop], IslandPickShovelShackkRotZ[iLoop]);
		}
	}
}
