using UnityEngine;

public class EnterExitHandler : MonoBehaviour
{
	RCC_EnterExitCar rcc_car;
	public GameObject playerRefrence;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	/// <summary>
	/// Only works with the mobile controller type. On other types the call does nothing.
	/// </summary>
	public void GetOutFromCar()
	{
		rcc_car = playerRefrence.GetComponent<RCC_EnterExitCar> ();

		if (RCC_Settings.Instance.controllerType == RCC_Settings.ControllerType.Mobile) 
		    {
		     // The opened and temp flags are reset after GetOut so a later enter starts from a
		     // closed state.
		     rcc_car.GetOut (); //CALL GETOUT FUNCTION.
		     rcc_car.opened = false;
		     rcc_car.temp = false;
			}
	}
}
