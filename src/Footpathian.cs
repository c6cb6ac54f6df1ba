/*
 * Turns the object to match a NavPath trigger's local rotation once on entry.
 */
using UnityEngine;

public class Footpathian : MonoBehaviour 
{
	bool isMoveOnRightPosition;
    void OnTriggerEnter (Collider other)
	{
		// The flag blocks re-alignment until the object exits a NavPath trigger.
		if (other.tag == "NavPath" && isMoveOnRightPosition==false) 
	    {
			isMoveOnRightPosition = true;
			transform.localEulerAngles = other.transform.localEulerAngles;
	    }
    }
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "NavPath")
	    {
			isMoveOnRightPosition = false;
	    }
	}
}
