/*
 * Broadcasts CanyonOff with argument 400 through AnimalsObj's hierarchy when a collider tagged
 * JeepCanyon enters this trigger.
 */
using UnityEngine;

public class CanyonRunOff : MonoBehaviour
{
    public GameObject AnimalsObj;

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "JeepCanyon")
        {
            AnimalsObj.BroadcastMessage("CanyonOff", 400, SendMessageOptions.DontRequireReceiver);
        }
    }
}
