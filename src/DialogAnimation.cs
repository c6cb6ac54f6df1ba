/*
 * Slides the dialog in from a random side when it is enabled, and exitAnimation slides it out in a
 * random direction before deactivating it.
 */
using UnityEngine;

public class DialogAnimation : MonoBehaviour {

    void OnEnable() {
        playAnimation();
    }

	void playAnimation() {
         // Range gives 1 to 9999, so the remainder is 0 to 3, and 0 falls to the last else branch.
         int randInt = Random.Range(1, 10000) % 4;   
         
         // Centering first makes every entry end at the middle, wherever an earlier exit left the
         // object.
         gameObject.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

        if (randInt == 1) {
            iTween.MoveFrom(gameObject, iTween.Hash("x", 0f, "time", 2.0f));
        }
        else if (randInt == 2)
        {
            iTween.MoveFrom(gameObject, iTween.Hash("y", 0f, "time", 2.0f));
        }
        else if (randInt == 3)
        {
            iTween.MoveFrom(gameObject, iTween.Hash("y", Screen.height, "time", 2.0f));
        }
        else
        {
            iTween.MoveFrom(gameObject, iTween.Hash("x", Screen.width, "time", 2.0f));
        }
    }
    public void exitAnimation()
    {
        int randInt = Random.Range(1, 10000) % 4;       
        if (randInt == 1)
        {
            // Each exit target is twice the screen size away, and hideObject runs when the 1.25
            // second tween ends.
            iTween.MoveTo(gameObject, iTween.Hash("x", Screen.width*2, "time", 1.25f, "oncomplete", "hideObject"));
        }
        else if (randInt == 2)
        {
            iTween.MoveTo(gameObject, iTween.Hash("y", -(Screen.height * 2), "time", 1.25f, "oncomplete", "hideObject"));
        }
        else if (randInt == 3)
        {
            iTween.MoveTo(gameObject, iTween.Hash("y", Screen.height*2, "time", 1.25f, "oncomplete", "hideObject"));
        }
        else
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", -(Screen.width * 2), "time", 1.25f, "oncomplete", "hideObject"));
        }
    }

    public void hideObject()
    {
        gameObject.SetActive(false);
    }
}
