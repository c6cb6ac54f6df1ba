// Stand-ins for the car-physics package (RCC): the parts the scripts call, written from their callers.
using System.Collections;
using UnityEngine;

/// <summary>One shared settings object, reached through both Instance and instance.</summary>
public class RCC_Settings
{
	static RCC_Settings shared = new RCC_Settings();
	public static RCC_Settings Instance { get { return shared; } }
	public static RCC_Settings instance { get { return shared; } }

	public enum ControllerType { Keyboard, Mobile }
	public ControllerType controllerType;
	public bool useSteeringWheelForSteering;
	public bool useAccelerometerForSteering;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool engineRunning;

	public IEnumerator StartEngine()
	{
		engineRunning = true;
		yield break;
	}
}

public class RCC_EnterExitCar : MonoBehaviour
{
	public GameObject driver;
	public bool opened;
	public bool temp;

	/// <summary>The driver steps out beside the car, the door is left open and the car's controller stops.</summary>
	public void GetOut()
	{
		opened = true;
		temp = true;
		driver.transform.position = transform.position + transform.rotation * new Vector3(-2, 0, 0);
		driver.SetActive(true);
		GetComponent<RCC_CarControllerV3>().enabled = false;
	}
}

public class RCC_MobileButtons : MonoBehaviour
{
	public bool handbrake;
	public void handBrakePressed() { handbrake = true; }
	public void handBrakeReleased() { handbrake = false; }
}

public class RCC_Camera : MonoBehaviour
{
	public enum CameraMode { TPS }
	public CameraMode cameraMode;
}
