/*
 * A task object in the level. In Awake, a task already saved as done hides itself and its linked
 * objects. When the player touches a task, it completes at once, or, for pickup tasks, it stages
 * itself on the pickup button through pickupItem. Pickitem blocks completion while any
 * prerequisite task is unsaved. Otherwise it hides the object and reports to TaskManager, which
 * writes the "Task"+n key that later loads read.
 */
using UnityEngine;
using UnityEngine.UI;

public class Task : MonoBehaviour
{
    [SerializeField]
    private float disableAffterTime = 1 ;
    [SerializeField]
    private int taskNumber;

    [SerializeField]
    private GameObject[] disableObjectsOnCompletion;
    [SerializeField]
    private int[] dependsOnTask;
    [SerializeField]
    private bool showMessageOnTrigger = true;
    [SerializeField]
    private bool showEffectOnDiabling;
    [SerializeField]
    private GameObject effectOnDiable;

    [SerializeField]
    private bool picupItem = false ;
    [SerializeField]
    private bool showItemOnPlayerHand = false ;
    /// <summary>
    /// May be null; only the glass-damage branch uses it, and that branch checks it first.
    /// </summary>
    Rigidbody rigidbody;
     
    void Awake()
    {
       rigidbody = GetComponent<Rigidbody>();  
        //make sure all old task was diable
        if (PlayerPrefs.GetInt("Task" + taskNumber, 0) == 1)
        {
            // This runs only when TaskManager.TaskComplete saved this task earlier, so the scene
            // restores the finished state.
            for (int i = 0; i < disableObjectsOnCompletion.Length; i++)
            {
                disableObjectsOnCompletion[i].SetActive(false);
            }
            gameObject.SetActive(false);        
        }
       
    }
    void OnTriggerEnter(Collider other)
    {
        // Triggers from anything not tagged Player are ignored.
        if(other.tag =="Player")
        {
            if(!picupItem)
            {
                Pickitem();
            }
            else
            {
                pickupItem item = UIController.instence.pickupButtun.GetComponent<pickupItem>();
                if (showItemOnPlayerHand)
                {
                    // Hand items are offered only while playerCenterPoint has no children.
                    // btnPickupItem parents carried items there, including hidden ones, so holding
                    // anything blocks this path.
                    if(item.playerCenterPoint.transform.childCount == 0)
                    {
                        item.SetItemToPic(this.gameObject, showItemOnPlayerHand);
                        UIController.instence.pickupButtun.SetActive(true);
                    }
                }
                else
                {
                    item.SetItemToPic(this.gameObject, showItemOnPlayerHand);
                    UIController.instence.pickupButtun.SetActive(true);
                }                
            }           
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // This also fires when this object sits under a Player-tagged root, as well as when the
        // Player hits it.
        if(collision.transform.tag == "Player" || this.transform.root.tag =="Player")
        {
            if (!picupItem)
            {
                Pickitem();
            }
            else
            {
                UIController.instence.pickupButtun.GetComponent<pickupItem>().SetItemToPic(gameObject, showItemOnPlayerHand);
                UIController.instence.pickupButtun.SetActive(true);
            }
        }else if(collision.transform.tag == "Glass" && rigidbody)
        {
            Debug.Log(rigidbody.velocity.magnitude);
            collision.gameObject.GetComponent<BreakableObject>().ApplyDamage(rigidbody.velocity.magnitude *3f);
        }
       
    }        

    public void Pickitem()
    {
        // Prerequisites are checked in array order. The first one without a saved completion shows
        // its definition and aborts, leaving this task untouched.
        for (int i = 0; i < dependsOnTask.Length; i++)
        {
            if (PlayerPrefs.GetInt("Task" + dependsOnTask[i], 0) == 0)
            {
                if (showMessageOnTrigger)
                {
                    UIController.instence.taskNeedToComplete.transform.GetChild(0).GetComponent<Text>().text = TaskManager.instance.taskInfo[dependsOnTask[i]].taskDefination;
                    // Switching it off before on makes the message go through enabling again even
                    // if it is already visible.
                    UIController.instence.taskNeedToComplete.SetActive(false);
                    UIController.instence.taskNeedToComplete.SetActive(true);
                }
                return;
            }
        }
        this.gameObject.SetActive(false);
        for (int i = 0; i < disableObjectsOnCompletion.Length; i++)
        {
            disableObjectsOnCompletion[i].SetActive(false);
        }
        // The effect spawns disableAffterTime seconds later.
        Invoke("DiableWithEffect", disableAffterTime);
        if(GetComponent<AudioSource>())
        {
            GetComponent<AudioSource>().Play();
        }        
        // TaskManager saves the key, updates the task UI and may schedule game completion.
        TaskManager.instance.TaskComplete(taskNumber);
    }


    void DiableWithEffect()
    {
        if (showEffectOnDiabling && effectOnDiable)
        {
            Instantiate(effectOnDiable, transform.position, transform.rotation);
        }
    }

    /// <summary>
    /// Any exit hides the pickup button, whichever collider leaves.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        UIController.instence.pickupButtun.SetActive(false);
    }

    void OnCollisionExit(Collision collision)
    {
        UIController.instence.pickupButtun.SetActive(false);
    }
}
