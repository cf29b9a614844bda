/*
 * Initializes Unity Ads in Start and runs a coroutine that shows one ad if it becomes ready within
 * two seconds, then activates gameController once the ad stops showing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class ADS : MonoBehaviour
{

    [SerializeField]
    GameObject gameController;

	// Use this for initialization
	void Start ()
    {
        Advertisement.Initialize("YOUR_GAME_ID", false);
        StartCoroutine("AD");
	}
	
	
    IEnumerator AD()
    {
        bool shown = false;
        float timeout = Time.time + 2.0f;
        while (!shown && Time.time < timeout)
        {
            if (Advertisement.isReady())
            {
                Advertisement.Show();
                shown = true;
            }
            yield return null;
        }
        // On timeout the wait loop below is skipped, so gameController is set active twice.
        if (!shown) gameController.SetActive(true);

        // Wait until the ad has finished showing
        while (Advertisement.isShowing)
            yield return null;

        gameController.SetActive(true);

    }
}
