/*
 * Cancel hides the popup; continue deletes all saved prefs, restarts time and loads Gameplay.
 */
using UnityEngine;

public class ResetPopup : MonoBehaviour {

    [SerializeField]
    public GameObject Loadingpopup;
    
	public void btnCancel () {
        gameObject.SetActive(false);
	}
	
	public void btnContinue () {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
	    Loadingpopup.GetComponent<Loading>().LoadLevel("Gameplay", 0.8f);
	}
}
