/*
 * Sends CanyonOn with argument 109 through AnimalsObj's hierarchy, from the 4 key or a
 * JeepCanyon-tagged collider.
 */
using UnityEngine;

public class CanyonRun : MonoBehaviour
{
    public GameObject AnimalsObj;

    public void Update()
    {
        if (Input.GetKeyDown("4"))
        {
            // Objects without a CanyonOn method are skipped without error.
            AnimalsObj.BroadcastMessage("CanyonOn", 109, SendMessageOptions.DontRequireReceiver);
        }
    }
    
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "JeepCanyon")
        {
            AnimalsObj.BroadcastMessage("CanyonOn", 109, SendMessageOptions.DontRequireReceiver);
        }
    }
}
