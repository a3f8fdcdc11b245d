using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    string sceneName;

    /// <summary>
    /// Shows this loading popup and loads the scene after the delay.
    /// </summary>
    public void LoadLevel(string scene, float delay)
    {
        sceneName = scene;
        gameObject.SetActive(true);
        Invoke("LoadScene", delay);
    }

    void LoadScene()
    {
        SceneManager.LoadSceneAsync(sceneName);
    }
}
