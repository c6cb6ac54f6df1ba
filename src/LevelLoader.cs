/*
 * Puts the selected vehicle at the current level's start point and spawns that level. Awake moves
 * this object to the vehiclePositions child at index currentLevel, activates
 * myLemos[currentVehicle] and copies that child's rotation onto it. Start then instantiates
 * levelsArray[currentLevel] at the world origin.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    
    public Transform currentVehicle;

	public GameObject[] myLemos;

	public Transform vehiclePositions;

	public Transform[] levelsArray = new Transform[GameContants.Total_Levels];

	void Awake()
	{
		Debug.Log ("Awake is calling now...");

		this.transform.localPosition = vehiclePositions.GetChild(GameContants.currentLevel).localPosition;

		Debug.Log ("This.Transform obj name is : "+this.transform.gameObject.name);


		myLemos [GameContants.currentVehicle].SetActive (true);

		myLemos [GameContants.currentVehicle].transform.localEulerAngles = vehiclePositions.GetChild(GameContants.currentLevel).localEulerAngles;


		Debug.Log ("Current Vehicle name is: "+currentVehicle.gameObject.name);
	}




	void Start ()
	{
		Instantiate (levelsArray [GameContants.currentLevel], new Vector3 (0f, 0f, 0f), Quaternion.identity);
	}
	

}
