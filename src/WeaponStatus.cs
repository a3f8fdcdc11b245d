/*
 * Per-gun panel. When it becomes active, it saves its gunID as the selected gun, shows buy and
 * price or play controls by unlock status, and registers with WeaponSelection.
 */
using UnityEngine;

public class WeaponStatus : MonoBehaviour {

	public int gunID;
	public int gunPrice;
	public GameObject buyBtn;
	public GameObject playBtn;
	public GameObject pricePanel;

	void OnEnable() 
	{
		PrefsManager.setSelectedGun (gunID);
		updateGunStatus (gunID);
		// instance exists only after WeaponSelection.Awake has run.
		if (WeaponSelection.instance) {
			WeaponSelection.instance.selectedWeapon = gameObject.GetComponent<WeaponStatus>();
		}
	}

	public void updateGunStatus(int gunID) 
	{
		// Any status other than "Unlocked", including unset, shows the buy controls.
		if (PrefsManager.getGunStatus (gunID) == PrefsManager.unLocked) {
			buyBtn.SetActive(false);
			pricePanel.SetActive(false);
			playBtn.SetActive(true);
		} else {
			buyBtn.SetActive(true);
			pricePanel.SetActive(true);
			playBtn.SetActive(false);
		}
	}
}
