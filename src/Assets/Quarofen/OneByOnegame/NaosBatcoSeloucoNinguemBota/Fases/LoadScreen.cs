/*
 * Loads the scene named in SceneLoader.SceneToLoad in the background and shows its progress on the
 * slider until loading is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadScreen : MonoBehaviour
{
    public Slider MarleneDesenho;

    #region UnityCallbacks
    void Start()
    {
        StartCoroutine("LoadNewScene");

    }
    #endregion

    #region RoutineMethods
    IEnumerator LoadNewScene()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(SceneLoader.SceneToLoad);
        while (!async.isDone)
        {
            // Unity's load progress stops at 0.9 until the scene activates, so dividing by 0.9
            // maps that to 1; 0.45 shows as 0.5.
            float progress = Mathf.Clamp01(async.progress / .9f);
            MarleneDesenho.value = progress;
            yield return null;
        }
        
    }
    #endregion
}
