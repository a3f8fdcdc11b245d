/*
 * Loads the scene at build index 1 after Delay seconds.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour {

public float Delay = 3f;
    // Use this for initialization
    void Start () 
    {
        // Time starts running again for the delay.
        Time.timeScale=1;
        Invoke("nextLevel",Delay);
    }
	

    void nextLevel()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }

}
