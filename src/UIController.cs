/*
 * Holds the scene's UI references and publishes itself as the static instence, which TaskManager,
 * Task, pickupItem and Dropitem all reach through. Awake resets time and shows the task list on
 * first run. Start shows the start popup and builds one task row per TaskManager.taskInfo entry,
 * using saved completion. Pausing and opening the task panel set timeScale to 0, and their close
 * buttons set it back to 1. GameOver freezes time one second after showing its popup. TaskComplete
 * marks rows by index, so row order must match task numbers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    public Text startLevelText;
    public Text txtNextTask;
    public Text txtTaskDone;
    public Text gameOverMessage;

    [Header("Popupus")]
    public GameObject popupGameOver;
    public GameObject popupTaskComplete;
    public GameObject popupPause;
    public GameObject popupGameStart;
    public GameObject popuploading;
    public GameObject popupGameComplete;

    [Header("Task pannal")]
    public GameObject popupTasks;
    [SerializeField]
    private GameObject taskcontainer;
    [SerializeField]
    private GameObject taskPrefab;
    [SerializeField]
    private Sprite completedAct, UncompleteAct;
    
    [Header("Tasks")]
    public GameObject taskNeedToComplete;
    public GameObject pickupButtun;
    public GameObject dropButtun;
    public GameObject ShuffleButton;

    [Header("Hint Data")]
    public GameObject hintButton;
    public GameObject popupAskHint;
    public GameObject popupHint;
    public Text HintText;

    public static UIController instence;
    private void Awake()
    {
        // Pause and game over leave the global timeScale at 0, so a newly loaded scene resets it
        // here.
        Time.timeScale = 1 ;        
        instence = gameObject.GetComponent<UIController>();
        // The task list opens on its own only on the first run; reset deletes this flag.
        if(PlayerPrefs.GetInt( "isFirstTime" , 0) == 0)
        {
            PlayerPrefs.SetInt("isFirstTime", 1);
            popupTasks.SetActive(true);
        }
    }

    void Start()
    {
        ShowStartLevel();
        // TaskManager.instance is set in TaskManager.Awake, which runs before Start for objects
        // present at load, so the rows can read taskInfo here.
        InitilizeTaskPopup();
    }
	
    void ShowStartLevel()
    {
        popupGameStart.SetActive(true);
    }

    public void OnCLickLevelStart()
    {
    	popupGameStart.SetActive (false);
    }

    public void OnCLickPause()
    {
    	popupPause.SetActive (true);
        AddsManager.Instance.Exit();
        // Freezes scaled time until OnCLickUnPause restores it.
        timeZero();
    }

    void timeZero()
    {
    	Time.timeScale = 0;
    }

	public void OnCLickUnPause()
	{
		Time.timeScale = 1f;
		popupPause.SetActive (false);
	}

    public void OnCLickWatchVideo()
    {
        AddsManager.Instance.ShowRewardedAd("gameover", 0);
    }

    public void OnClickShowPopup(GameObject popup)
    {
        popup.SetActive(true);
    }

    public void OnVideoComplete()
    {
        popupGameOver.SetActive(false);
        LevelsController.isGameOver = false;
    }

	public void OnCLickReplay()
	{
		Time.timeScale = 1;
		// timeScale is global and survives scene loads, so it is reset before reloading the scene
		// by name.
		SceneManager.LoadSceneAsync (SceneManager.GetActiveScene().name);
	}

	public void OnCLickHome()
	{
		Time.timeScale = 1;
		popupPause.SetActive (false);
        SceneManager.LoadSceneAsync("Main");
	}

    public void GameOver(string message)
    {
        gameOverMessage.text = message;
        popupGameOver.SetActive(true);
        // The game-over popup shows for one second before time stops.
        Invoke("timeZero" , 1f);
    }

    public void TaskComplete(string taskDone,string NextTask , int tasknumber)
    {       
        txtNextTask.text = NextTask;
        // TaskManager passes an empty string once every task is done, which hides the next-task
        // line.
        txtNextTask.gameObject.SetActive(NextTask == string.Empty ?false:true);

        txtTaskDone.text = taskDone;        
        popupTaskComplete.SetActive(true);
        // Child index equals task number only if taskcontainer holds exactly the rows built by
        // InitilizeTaskPopup, in taskInfo order.
        taskcontainer.transform.GetChild(tasknumber).GetComponent<Image>().sprite = completedAct;
        // The completion popup hides itself after 4 seconds of scaled time.
        Invoke("DisablecompletePopup",4);
    }

    void DisablecompletePopup()
    {
        popupTaskComplete.SetActive(false);
    }

    void InitilizeTaskPopup()
    {
        // Each row takes its sprite from the saved "Task"+i flag, its definition from child 0 and
        // a zero-based label from child 1, so task 0 shows "Act # 0".
        for (int i = 0; i < TaskManager.instance.taskInfo.Length; i++)
        {
            GameObject taskInStance = Instantiate(taskPrefab, taskcontainer.transform);            
            if (PlayerPrefs.GetInt("Task" + i, 0) == 1)
            {
                taskInStance.GetComponent<Image>().sprite = completedAct;
            }
            else
            {
                taskInStance.GetComponent<Image>().sprite = UncompleteAct;
            }
            //inistilixe all its properies
            taskInStance.transform.GetChild(0).GetComponent<Text>().text = TaskManager.instance.taskInfo[i].taskDefination ;
            taskInStance.transform.GetChild(1).GetComponent<Text>().text = "Act # "+i;
        }
    }

    public void OnClickShowTaskPanel()
    {
        popupTasks.SetActive(true);
        AddsManager.Instance.Exit();
        // Opening the task list pauses the game just as the pause button does.
        timeZero();
    }

    public void OnClickHideTaskPanel()
    {
        Time.timeScale = 1;
        popupTasks.SetActive(false);
    }
}
