using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Places the vehicle at its per-level spawn point and creates that level's layout.
/// </summary>
public class LevelLoader : MonoBehaviour
{
    
    public Transform currentVehicle;

	public GameObject[] myLemos;

	public Transform vehiclePositions;

	public Transform[] levelsArray = new Transform[GameContants.Total_Levels];

	void Awake()
	{
		Debug.Log ("Awake is calling now...");

		// Child N of vehiclePositions is the spawn point for level N, so it needs at least
		// currentLevel + 1 children.
		var LO = GetComponent<LevelLoader>().vehiclePositions.GetChild(GameContants.currentLevel).localPosition;


		this.transform.localPosition = new Vector3(LO.x,LO.y,LO.z);

		Debug.Log ("This.Transform obj name is : "+this.transform.gameObject.name);


		// Only the chosen vehicle is activated; it takes the spawn point's rotation.
		myLemos [GameContants.currentVehicle].SetActive (true);

		var RO = GetComponent<LevelLoader>().vehiclePositions.GetChild(GameContants.currentLevel).localEulerAngles;
		myLemos [GameContants.currentVehicle].transform.localEulerAngles = new Vector3 (RO.x,RO.y,RO.z);


		Debug.Log ("Current Vehicle name is: "+currentVehicle.gameObject.name);
	}




	void Start ()
	{
		// Needs a prefab for every level index 0–9; it is created at the world origin.
		Instantiate (levelsArray [GameContants.currentLevel], new Vector3 (0f, 0f, 0f), Quaternion.identity);
	}
	

}
