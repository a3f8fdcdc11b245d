/*
 * Gun shop screen. The saved selected-gun number indexes the guns array directly, and each gun
 * carries a WeaponStatus. Awake seeds defaults on first play and hides every gun. Start then shows
 * the saved one, whose OnEnable saves it as selected and registers it as selectedWeapon. Buying
 * checks cash against that weapon's price, opens a confirm or not-enough-cash popup and locks the
 * main canvas until a button on the popup closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WeaponSelection : MonoBehaviour {

	public GameObject[] guns;
	public Text totalCash;
	[HideInInspector]
	public WeaponStatus selectedWeapon;
	public static bool isStartGame = true;
	public CanvasGroup mainCanvas;
	public GameObject gunBuyPopUp;
	public GameObject notEnoughCash;
	public static WeaponSelection instance;
    public AudioClip clicksound;


    public void sounds()
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(clicksound);
        }
    }

    void Awake()
	{
		instance = gameObject.GetComponent<WeaponSelection>();

		// On first play this unlocks gun 1 and level 0 and selects gun 1. It grants 10000 cash by
		// adding to an unset total of 0.
		if (!PrefsManager.getFirstTimePlay ().Equals (PrefsManager.no)) {
			PrefsManager.setGunStatus(1,PrefsManager.unLocked);
			PrefsManager.setCurrentLevelStatus(0,PrefsManager.unLocked);
			
			PrefsManager.setCurrentLevel (0);
			PrefsManager.setSelectedGun (1);
			PrefsManager.setTotalCash (10000);
			PrefsManager.setFirstTimePlay (PrefsManager.no);
		}

		// Hiding every gun lets the later activation fire OnEnable for the chosen gun only.
		for (int i = 0; i < guns.Length; i++) {
			guns[i].SetActive (false);
		}
	}

	void Start () 
	{
		// With the default selection of 1, this is the second element of guns.
		guns [PrefsManager.getSelectedGun()].SetActive (true);
		selectedWeapon = guns [PrefsManager.getSelectedGun()].GetComponent<WeaponStatus>();
		selectedWeapon.updateGunStatus (PrefsManager.getSelectedGun());
		// The static flag survives scene loads, so only the first Start ever sees it true.
		if (!isStartGame) {
		} else {
			isStartGame = false;
		}
	}

	void Update () 
	{
		// Cash is re-read from PlayerPrefs every frame, so purchases and rewards show up without
		// extra calls.
		totalCash.text = PrefsManager.getTotalCash ().ToString ();
	}

	public void OnClickGunButton (int gunIndex) 
	{
		for (int i = 0; i < guns.Length; i++) {
			guns[i].SetActive (false);
		}
		// Activating the gun runs its OnEnable, which saves it as selected and updates
		// selectedWeapon.
		guns [gunIndex].SetActive (true);
	}

	public void OnClickBuy()
	{
		if (PrefsManager.getTotalCash () >= selectedWeapon.gunPrice) {
			gunBuyPopUp.SetActive(true);
			mainCanvas.interactable = false;
		} else {
			notEnoughCash.SetActive(true);
			mainCanvas.interactable = false;
		}
	}

	public void OnClickYes()
	{
		// The negative amount deducts the price, because setTotalCash adds to the stored total.
		PrefsManager.setTotalCash (-selectedWeapon.gunPrice);
		// Unlocks the saved selection, which is the gun last shown.
		PrefsManager.setGunStatus (PrefsManager.getSelectedGun(),PrefsManager.unLocked);
		selectedWeapon.updateGunStatus (PrefsManager.getSelectedGun());
		gunBuyPopUp.SetActive(false);
		mainCanvas.interactable = true;
	}
	
	public void OnClickNo()
	{
		gunBuyPopUp.SetActive(false);
		mainCanvas.interactable = true;
	}
	
	public void OnClickNotEnoughCashOK()
	{
		notEnoughCash.SetActive(false);
		mainCanvas.interactable = true;
	}
	
	public void OnClickFreeCash()
	{
		ShowRewardedAd();
	}
	
   
    public void ShowRewardedAd()
    {
        AddsManager.Instance.ShowRewardedAd("cash", 1000);
    }
}
