using UnityEngine;
using UnityEngine.UI;

public class ShowHint : MonoBehaviour {

    [SerializeField]
	private string[] HintTextForEachTask; 
  

    /// <summary>
    /// Any collider entering the trigger shows the hint button.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        UIController.instence.hintButton.SetActive(true);
    }

    public void ShowHintPopup()
    {        
        UIController.instence.popupAskHint.SetActive(true);
    }

    public void ClosePopup()
    {
        UIController.instence.popupAskHint.SetActive(false);
        UIController.instence.popupHint.SetActive(false);
    }

    public void btnGetHint()
    {
        // The hint is shown through the ad callback, not here.
        AddsManager.Instance.ShowRewardedAd("hint", 0);
    }

    public void _ShowHint()
    {
        UIController.instence.popupAskHint.SetActive(false);
        UIController.instence.popupHint.SetActive(true);
        // Hints are indexed by task number, so the array needs an entry for every task; after all
        // tasks are done, the index is -1 and the hint is empty.
        int nextTaskIndex = TaskManager.instance.FindNextTaskIndex();
        UIController.instence.HintText.text = nextTaskIndex != -1 ? HintTextForEachTask[nextTaskIndex] : string.Empty;
    }
}
