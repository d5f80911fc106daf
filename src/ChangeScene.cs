using UnityEngine.SceneManagement;

public class ChangeScene
{
    // Leaves for the named scene.
    public static void StartChange(string scene, int effect)
    {
        SceneManager.LoadScene(scene);
    }
}
