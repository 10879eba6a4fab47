/*
 * Loads the current level's scene in the background but holds it unactivated, while a displayed
 * progress value climbs 0.01 per frame to match the real progress and then to 1, after which the
 * skip button appears. Calling LoadScene then lets the held scene take over one second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class AsyncLoadScenes : MonoBehaviour {

    public GameObject skipButton;
    string currentlevel;
    AsyncOperation op;
	// Use this for initialization
	void Start () {
        SoundManager.instance.PlayBGM(null);
        currentlevel = GameDataSingleton.Instance.currentLevel;

        // Level "9" loads the main menu instead of a scene with that name.
        if(currentlevel == "9")
        {
            LoadGame("MainMenu");
        }
        else
            LoadGame(currentlevel);
	}
	
    public void LoadGame(string sceneName)
    {
        StartCoroutine(AsyncLoad(sceneName));
    }

    IEnumerator AsyncLoad(string sceneName)
    {
        float displayProgress = 0;
        float toProgress = 0;

        op = SceneManager.LoadSceneAsync(sceneName);

        // While activation is held back, Unity stops progress at 0.9, so the loop below waits for
        // 0.9 rather than 1.
        op.allowSceneActivation = false;

        //this loop will break when scene get nearer to load
        while (op.progress < 0.9f)
        {
            toProgress = op.progress;

            while (displayProgress < toProgress) //gradually fills the scale
            {
                displayProgress += 0.01f;

                yield return new WaitForEndOfFrame();
            }

            yield return null;
        }

        // For example, going from 0.9 to 1 takes about ten more frames.
        toProgress = 1;

        while (displayProgress < toProgress)
        {
            displayProgress += 0.01f;

            yield return new WaitForEndOfFrame();
        }

        skipButton.SetActive(true);
    }

    public void LoadScene()
    {
        Invoke("startLoad", 1f);
    }

    public void startLoad()
    {
        // This uses op, so AsyncLoad must already have started a load.
        op.allowSceneActivation = true;
    }

    void SetLoadingPercentage(float silder_num)
    {
        
    }
}
