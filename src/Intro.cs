/*
 * Loads the scene named mainmenu when LoadMainScene is called.
 */
using UnityEngine;

public class Intro : MonoBehaviour {

    public void LoadMainScene()
    {
        Application.LoadLevel("mainmenu");
    }


}
