using UnityEngine;

/// <summary>
/// Lets UI or triggers toggle one parking lot object.
/// </summary>
public class ParkinLotShowHide : MonoBehaviour
{
	public GameObject parkingLot;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	public void EnableParkingLot()
	{
		parkingLot.SetActive (true);
	}
	public void DisableParkingLot()
	{
		parkingLot.SetActive (false);
	}
}
