/*
 * Stores the requested scene name in the static SceneToLoad, then loads the scene named
 * "LoadScreen" instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneLoader : MonoBehaviour
{
    public static string SceneToLoad;
    public static void LoadScene(string Scene)
    {
        SceneToLoad = Scene;
        SceneManager.LoadScene("LoadScreen");
    }
}
