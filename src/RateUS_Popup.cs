using UnityEngine;

public class RateUS_Popup : MonoBehaviour
{
    public static RateUS_Popup instance;

    [SerializeField]
    private GameObject popupRateUs;

    void Awake()
    {
        instance = gameObject.GetComponent<RateUS_Popup>();
    }

    /// <summary>
    /// Shows the popup the first time only; PlayerPrefs remembers that it did.
    /// </summary>
    public void CheckRateUS()
    {
        if (PlayerPrefs.GetInt("isRateUsShown", 0) == 0)
        {
            PlayerPrefs.SetInt("isRateUsShown", 1);
            PlayerPrefs.Save();
            popupRateUs.SetActive(true);
        }
    }
}
