/*
 * Sets the shared body material's texture from GameContants.currentVehicle and swaps door animator
 * controllers to open or close the doors. It also hands out the child seat paths of
 * vehicleEneterencePaths at random, never the same one twice.
 */
using UnityEngine;

public class VehicleController : MonoBehaviour
{
	public Texture[] vehicleBodyTxtr;
	public Material vehicleBodyMtr;
	public RuntimeAnimatorController[] doorOpenCloseAnimatior; 
	public GameObject[] doors;
	public Transform vehicleEneterencePaths;
	public Transform passengerDirection;

	/// <summary>
	/// One flag per child of vehicleEneterencePaths, set once that seat path is handed out. The
	/// flags are not cleared here.
	/// </summary>
	bool[] ocupiedSeatList;
	int randIndex;

	// Use this for initialization
	void Start ()
	{
		ocupiedSeatList = new bool[vehicleEneterencePaths.childCount];
		// GameContants.currentVehicle indexes vehicleBodyTxtr, so it must be below that array's
		// length.
		vehicleBodyMtr.mainTexture = vehicleBodyTxtr[GameContants.currentVehicle];
	}

    void StartUp()
    {
        Debug.Log("StartUp method is working...");
    }

	public void OpenDoors()
	{
		if (doors != null) {
			for (int i = 0; i < doors.Length; i++) {
				// Integer division splits the doors. With 5 doors, 5 / 2 = 2, so doors 0 and 1 get
				// controller 0 and doors 2 to 4 get controller 1.
				if (i < doors.Length / 2) {
					doors [i].GetComponent<Animator> ().runtimeAnimatorController = doorOpenCloseAnimatior [0];	
				} else {
					doors [i].GetComponent<Animator> ().runtimeAnimatorController = doorOpenCloseAnimatior [1];
				}
				doors [i].GetComponent<Animator> ().enabled = true;
			}
		}
	}

	public void CloseDoors()
	{
		if (doors != null) {
			for (int i = 0; i < doors.Length; i++) {
				if (i < doors.Length / 2) {
					// Closing uses controllers 2 and 3 on the same split, so
					// doorOpenCloseAnimatior needs at least four entries.
					doors [i].GetComponent<Animator> ().runtimeAnimatorController = doorOpenCloseAnimatior [2];	
				} else {
					doors [i].GetComponent<Animator> ().runtimeAnimatorController = doorOpenCloseAnimatior [3];	
				}
				doors [i].GetComponent<Animator> ().enabled = true;
			}
		}		
	}

	public SWS.PathManager getInSideTheVehiclePath()
	{
		while (true) {
			// The int maximum is exclusive, so any seat index is picked. The loop ends when it finds
			// a free one.
			randIndex = Random.Range (0, ocupiedSeatList.Length);
			if (!ocupiedSeatList [randIndex]) {
				ocupiedSeatList [randIndex] = true;
				break;
			}
		}
		// The chosen child's PathManager is the path a passenger walks to that seat.
		return vehicleEneterencePaths.GetChild (randIndex).GetComponent<SWS.PathManager> ();
	}
}
