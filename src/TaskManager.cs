using UnityEngine;

public class TaskManager : MonoBehaviour
{
    [Separator("Game Data")]
    public GameObject player;                                           //player object
    public Transform[] playerStartPosition;                             //player position,  we will randomly use position from this     

    [Tooltip("enable and disable cameras when game is over")]
    [SerializeField]
    private GameObject playerMainCamera;									//player main camera
   
    [Tooltip("enable and disable cameras when game is over")]
    [SerializeField]
    private GameObject NeighbourCamera;                                 //Player witnesser camera
    [SerializeField]
    private GameObject enviroment  ;                                    //enable envorment before spawn the player

    [Separator("Tasks Infor ")]
    public TaskInfo[] taskInfo;                                         // task definitions

    public static TaskManager instance;                                 // instance for get refreence


    /// <summary>
    /// Environment is enabled and the player placed before it is activated, so the player appears
    /// at a random start point.
    /// </summary>
    void Awake()
    {
        enviroment.SetActive(true);
        instance = GetComponent<TaskManager>();

        //set random position for player to spawn
        int index = Random.Range(0, playerStartPosition.Length);
        player.transform.position = playerStartPosition[index].position;
        player.transform.rotation = playerStartPosition[index].rotation;

        player.SetActive(true);
    }

    /// <summary>
    /// will be called when task  will be done
    /// </summary>
    /// <param name="taskNumber">Task Completed number</param>
    public void TaskComplete(int taskNumber)
    {

        // Task numbers outside taskInfo are ignored.
        if (taskInfo.Length > taskNumber)
        {
            taskInfo[taskNumber].isTaskComplete = true;
            string completed = taskInfo[taskNumber].taskDefination;
            // Saved before FindNextTaskIndex, which reads PlayerPrefs, so this task no longer
            // counts as next.
            PlayerPrefs.SetInt("Task" + taskNumber, 1); //set 1 for task completed

            //check is next task is available
            string txtNextTask = string.Empty;
            int nextTaskIndex = FindNextTaskIndex();
            if (nextTaskIndex != -1)
            {
                txtNextTask = taskInfo[nextTaskIndex].taskDefination;
            }else
            {
                Debug.Log("All task Completed ");                
                Invoke("GameComplete", 1);
            }
            UIController.instence.TaskComplete(completed, txtNextTask, taskNumber);
            AddsManager.Instance.LogEvent("TaskComplete_" + taskNumber);
        }
    }

    void GameComplete()
    {
        
        // Completing the game wipes the saved tasks, so the next run starts from the first task.
        for (int i = 0; i < taskInfo.Length; i++)
        {
            PlayerPrefs.DeleteKey("Task" + i);
        }
        UIController.instence.popupGameComplete.SetActive(true);
        AddsManager.Instance.ShowAdds();
        AddsManager.Instance.LogEvent("Game_Complete");
        //Check is it the first time to show Rating 
        RateUS_Popup.instance.CheckRateUS();

    }

    /// <summary>
    /// Input is turned off and the neighbour camera shown right away; the game-over popup follows 1
    /// s later.
    /// </summary>
    public void GameOver()
    {
        playerMainCamera.transform.GetChild(0).GetComponent<CameraControl>().playerObj.GetComponent<InputControl>().enabled = false; //disble rotation controls
        NeighbourCamera.SetActive(true);// enable spyCamera
        Invoke("GameOverDelay", 1);

    }

    void GameOverDelay()
    {
        string nexTaskHint = string.Empty;
        int nextTaskIndex = FindNextTaskIndex();
        if (nextTaskIndex != -1)
        {
            nexTaskHint = taskInfo[nextTaskIndex].taskHint;
        }

        UIController.instence.GameOver(nexTaskHint);

        //Check is it the first time to show Rating 
        RateUS_Popup.instance.CheckRateUS();
        AddsManager.Instance.ShowAdds();
        AddsManager.Instance.LogEvent("FailedOnTask_" + (nextTaskIndex -1));
    }



    /// <summary>
    /// check for next incompleted task to show its about and hint,
    /// if no task found mean all task are completed 
    /// </summary>
    /// <returns></returns>
    public int FindNextTaskIndex()
    {
        // Returns the lowest-numbered task not saved as done, or -1 if every one is done.
        for (int i = 0; i < taskInfo.Length; i++)
        {
            if (PlayerPrefs.GetInt("Task" + i, 0) == 0)
            {
                return i;
            }
        }
        return -1;
    }
}



/// <summary>
/// tasks definitions
/// </summary>
[System.Serializable]
public class TaskInfo
{
    /// <summary>
    /// Set in memory only; saved state lives in the "Task" + number keys.
    /// </summary>
    [HideInInspector]
    public bool isTaskComplete;
    public string taskDefination = "Enter Definition of task";
    public string taskHint = "Don't Let Neighbour See You!";
}
