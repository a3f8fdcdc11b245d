/*
 * Static helpers over PlayerPrefs whose keys are built from level, task or gun numbers; for
 * example, level 3 stars are stored under "Level3Stars". Each setter saves immediately.
 */
using UnityEngine;

public class PrefsManager : MonoBehaviour {

	/// <summary>
	/// These strings are the values stored by the status setters and compared by readers such as
	/// WeaponStatus.
	/// </summary>
	public static string locked = "Locked";
	public static string unLocked = "Unlocked";
	public static string completed = "Completed";
	public static string yes = "Yes";
	public static string no = "No";
	
    public static void setLevelsStars(int level , int stars)
	{
		PlayerPrefs.SetInt("Level" + level + "Stars" , stars);
		PlayerPrefs.Save();
	}
	
	public static int getLevelsStars(int level)
	{
		return PlayerPrefs.GetInt("Level" + level + "Stars" , 0);
	}
	
	public static void setLevelBestTime(int level , int second)
	{
		PlayerPrefs.SetInt("Level" + level + "BestTime" , second);
		PlayerPrefs.Save();
	}
	
	public static int getLevelBestTime(int level)
	{
		return PlayerPrefs.GetInt("Level" + level + "BestTime" , 0);
	}
	
	public static void setFirstTimePlay(string status)
	{
		PlayerPrefs.SetString("FirstTimePlayer" , status);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// When this has never been set, the result is not "No", so WeaponSelection treats the run as a
	/// first play.
	/// </summary>
	public static string getFirstTimePlay()
	{
		return PlayerPrefs.GetString("FirstTimePlayer");
	}
	
	/// <summary>
	/// Adds to the stored total rather than replacing it: with 10000 stored, setTotalCash(-2500)
	/// leaves 7500.
	/// </summary>
	public static void setTotalCash(int amount)
	{
		PlayerPrefs.SetInt("PlayerTotalCash" , (getTotalCash() + amount));
		PlayerPrefs.Save();
	}
	
	public static int getTotalCash()
	{
		return PlayerPrefs.GetInt("PlayerTotalCash");
	}
	
	public static void setCurrentLevel(int index)
	{
		PlayerPrefs.SetInt("CurrentLevel" , index);
		PlayerPrefs.Save();
	}
	
	public static int getCurrentLevel()
	{
		return PlayerPrefs.GetInt("CurrentLevel");
	}
	
	public static void setLevelCompleteStatus(int index , string status)
	{
		PlayerPrefs.SetString("Level" + index + "CompleteStatus" , status);
		PlayerPrefs.Save();
	}
	
	public static string getLevelCompleteStatus(int index)
	{
		// An unset level reads as the literal "Null".
		return PlayerPrefs.GetString("Level" + index + "CompleteStatus" , "Null");
	}
	
	public static void setCurrentLevelStatus(int index , string status)
	{
		PlayerPrefs.SetString("CurrentLevel" + index + "Status" , status);
		PlayerPrefs.Save();
	}
	
	public static string getCurrentLevelStatus(int index)
	{
		return PlayerPrefs.GetString("CurrentLevel" + index + "Status");
	}

	public static void setSelectedGun(int index)
	{
		PlayerPrefs.SetInt("SelectedGun" , index);
		PlayerPrefs.Save();
	}
	
	public static int getSelectedGun()
	{
		// An unset selection defaults to gun 1.
		return PlayerPrefs.GetInt("SelectedGun" , 1);
	}
	
	public static void setGunStatus(int gunID , string status)
	{
		PlayerPrefs.SetString("SetGun" + gunID + "Status" , status);
		PlayerPrefs.Save();
	}
	
	public static string getGunStatus(int gunID)
	{
		return PlayerPrefs.GetString("SetGun" + gunID + "Status");
	}
}
