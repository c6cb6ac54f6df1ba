/*
 * Each enable spins the object one turn about z, even while paused, then zeroes its rotation.
 */
using UnityEngine;

public class ButtonAnimation : MonoBehaviour
{
	void OnEnable ()
	{
		iTween.RotateBy (gameObject, iTween.Hash ("z", 1.0f, "time", 2.0f, "ignoretimescale",true, "oncomplete", "resetObject"));
	}

	void resetObject()
	{
		transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
	}
}
