using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Goes through the loading scene: its Loading component then loads the scene asked for.
/// </summary>
public class Loading : MonoBehaviour
{
    static string nextScene;

    public static void LoadScene(string scene, string loadingScene)
    {
        nextScene = scene;
        SceneManager.LoadScene(loadingScene);
    }

    void Start()
    {
        SceneManager.LoadScene(nextScene);
    }
}
