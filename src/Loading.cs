/*
 * Loads the scene whose build index is in GameContants.currentScene asynchronously and animates
 * dots in mStart until loading finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{

    public Text mStart;

    int count=0;
    WaitForSeconds delay = new WaitForSeconds(0.01f);

	void Start ()
	{
		mStart.text = "";
	
		//Manaul load async...
		StartCoroutine(LevelCoroutine(GameContants.currentScene));

	}

	IEnumerator LevelCoroutine(int sceneIndex)
	{
		AsyncOperation async = SceneManager.LoadSceneAsync(sceneIndex);
		async.allowSceneActivation = true;

        while (!async.isDone) //waiting for scene to load, async.isDone means 100% completed
        {
            // On the third step count goes back to 1 and the text is cleared before a dot is
            // added, so the display alternates between one and two dots.
            count++;
            if(count>=3)
            {
                count = 1;
                mStart.text = "";
                yield return delay;
            }
            mStart.text = mStart.text+" . ";             
            yield return delay;

            

            yield return null;
        }
    }

}
