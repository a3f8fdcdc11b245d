// The host's part, which Unity plays for the game: builds the scenes in code as Unity would load
// them, reads typed commands in place of touches, and prints what the screen shows.
// Build index 0 is "Splash", 1 "Main", 2 "Gameplay".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            Console.WriteLine(Do(line));
        }
        PlayerPrefs.Save();
    }

    /// <summary>Loads scene 0 at time scale 1, as the game starts.</summary>
    public static void Start()
    {
        SceneManager.scenesInBuild = new[] { "Splash", "Main", "Gameplay" };
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Carries out one typed command, then one frame as after a touch, and returns the screen, or one
    /// line saying what is wrong.
    /// </summary>
    public static string Do(string line)
    {
        string[] w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            if (w.Length == 2 && w[0] == "wait")
                Host.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
            else if (w.Length == 2 && w[0] == "load")
            {
                if (!SceneManager.scenesInBuild.Contains(w[1])) return "Unknown scene: " + w[1];
                SceneManager.LoadSceneAsync(w[1]);
            }
            else if (w.Length == 3 && (w[0] == "enter" || w[0] == "leave" || w[0] == "hit"))
            {
                GameObject a = GameObject.Find(w[1]), b = GameObject.Find(w[2]);
                if (!a || !b) return "No active object: " + (a ? w[2] : w[1]);
                if (w[0] == "hit")
                    a.SendMessage("OnCollisionEnter", new Collision { gameObject = b }, SendMessageOptions.DontRequireReceiver);
                else
                    a.SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", b.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
            }
            else if (w.Length >= 2)
            {
                GameObject g = GameObject.Find(w[0]);
                if (!g) return "No active object: " + w[0];
                g.SendMessage(w[1], w.Length < 3 ? null : (object)Objects().FirstOrDefault(o => o.name == w[2]) ?? w[2]);
            }
            else
                return "Unknown command: " + line;
            if (w[0] != "wait") Host.Run(0.02f);
        }
        catch (Exception e)
        {
            return e.Message;
        }
        return Screen();
    }

    /// <summary>The scene, the time scale, the active objects, and the text and images they show.</summary>
    public static string Screen()
    {
        List<GameObject> shown = Objects().Where(g => g.activeInHierarchy).ToList();
        StringBuilder s = new StringBuilder($"[{SceneManager.GetActiveScene().name}] time scale {Time.timeScale}\nshown: {string.Join(", ", shown.Select(g => g.name))}");
        foreach (GameObject g in shown)
        {
            if (g.GetComponent<Text>() is Text t) s.Append($"\n  {g.name}: {t.text}");
            if (g.GetComponent<Image>() is Image i && (i.sprite || i.fillAmount < 1)) s.Append($"\n  {g.name}: " + (i.sprite ? i.sprite.name : $"fill {i.fillAmount:0.##}"));
        }
        return s.ToString();
    }

    static IEnumerable<GameObject> Objects() => SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(Tree);

    static IEnumerable<GameObject> Tree(GameObject g) =>
        new[] { g }.Concat(Enumerable.Range(0, g.transform.childCount).SelectMany(i => Tree(g.transform.GetChild(i).gameObject)));

    static void Build(Scene scene)
    {
        if (scene.buildIndex == 0) Splash();
        else if (scene.buildIndex == 1) MainMenu();
        else Gameplay();
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        if (parent) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>Adds a component and sets its fields, private ones too, as the inspector does.</summary>
    static T Add<T>(GameObject g, params (string field, object value)[] fields) where T : Component, new()
    {
        T c = g.AddComponent<T>();
        foreach ((string field, object value) in fields)
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, value);
        return c;
    }

    static Text Label(string name, GameObject parent, string text = "") => Add<Text>(Make(name, parent), ("text", text));

    static void Splash()
    {
        Add<LoadLevel>(Make("LoadLevel"));
        GameObject services = Make("Services");
        Add<AddsManager>(services);
        Add<InAppManager>(services, ("productIds", new[] { "cp1" }), ("productCash", new[] { 5000 }));
    }

    static void MainMenu()
    {
        GameObject canvas = Make("Canvas");
        int[] prices = { 2500, 5000, 25000 };
        GameObject[] guns = new GameObject[3];
        for (int i = 0; i < guns.Length; i++)
        {
            guns[i] = Make("Gun" + i, canvas, false);
            Add<WeaponStatus>(guns[i], ("gunID", i), ("gunPrice", prices[i]), ("buyBtn", Make("BuyButton" + i, guns[i])),
                ("playBtn", Make("PlayButton" + i, guns[i])), ("pricePanel", Label("Price" + i, guns[i], prices[i].ToString()).gameObject));
        }
        GameObject menu = Make("WeaponSelection", canvas);
        Add<AudioSource>(menu);
        Add<WeaponSelection>(menu, ("guns", guns), ("totalCash", Label("CashText", canvas)), ("mainCanvas", Add<CanvasGroup>(canvas)),
            ("gunBuyPopUp", Make("BuyPopup", canvas, false)), ("notEnoughCash", Make("NotEnoughCashPopup", canvas, false)),
            ("clicksound", new AudioClip { name = "click" }));
        Add<Store>(Make("Store", canvas));
        Add<AdsTest>(Make("AdsTest", canvas));
    }

    static GameObject MakeTask(GameObject world, string name, int number, Vector3 at, bool pickup = false, bool inHand = false,
        int[] depends = null, GameObject[] hide = null, GameObject effect = null)
    {
        GameObject g = Make(name, world);
        g.transform.position = at;
        Add<Collider>(g);
        Add<Task>(g, ("taskNumber", number), ("dependsOnTask", depends ?? new int[0]), ("disableObjectsOnCompletion", hide ?? new GameObject[0]),
            ("picupItem", pickup), ("showItemOnPlayerHand", inHand), ("showEffectOnDiabling", effect != null), ("effectOnDiable", effect));
        if (inHand) Add<Rigidbody>(g);
        return g;
    }

    static void Gameplay()
    {
        GameObject player = Make("Player", null, false, "Player");
        Add<Collider>(player);
        Add<InputControl>(player);
        GameObject hand = Make("HandPoint", player);
        GameObject camera = Make("MainCamera", null, true, "MainCamera");
        Add<Camera>(camera);
        Add<CameraControl>(Make("CameraRig", camera), ("playerObj", player));
        GameObject neighbourCamera = Make("NeighbourCamera", null, false);
        Add<Camera>(neighbourCamera);
        GameObject prefabs = Make("Prefabs", null, false);
        GameObject world = Make("Environment", null, false);

        GameObject door = Make("BasementDoor", world);
        MakeTask(world, "Key", 0, new Vector3(2, 0, 1), pickup: true);
        GameObject basement = MakeTask(world, "Basement", 1, new Vector3(4, -3, 6), depends: new[] { 0 }, hide: new[] { door }, effect: Make("Sparkle", prefabs));
        Add<AudioSource>(basement, ("clip", new AudioClip { name = "task done" }));
        MakeTask(world, "Vase", 2, new Vector3(-3, 1, 2));
        GameObject ball = MakeTask(world, "Ball", 10, new Vector3(1, 0, 4), pickup: true, inHand: true);
        Add<SimpleRotate>(ball);
        MakeTask(world, "Brick", 11, new Vector3(-1, 0, 4), pickup: true, inHand: true);
        GameObject glass = Make("Glass", world, true, "Glass");
        Add<BreakableObject>(glass, ("health", 20f));

        TaskInfo[] tasks =
        {
            new TaskInfo { taskDefination = "Find the key", taskHint = "The key lies by the stairs" },
            new TaskInfo { taskDefination = "Sneak into the basement", taskHint = "Take the key first" },
            new TaskInfo { taskDefination = "Knock over the vase", taskHint = "Bump into the vase" },
        };
        GameObject startA = Make("StartA"), startB = Make("StartB");
        startB.transform.position = new Vector3(8, 0, 3);
        startB.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
        Add<TaskManager>(Make("TaskManager"), ("player", player), ("playerStartPosition", new[] { startA.transform, startB.transform }),
            ("playerMainCamera", camera), ("NeighbourCamera", neighbourCamera), ("enviroment", world), ("taskInfo", tasks));
        GameObject zone = Make("ShowHint");
        Add<Collider>(zone);
        Add<ShowHint>(zone, ("HintTextForEachTask", tasks.Select(t => t.taskHint).ToArray()));

        GameObject entry = Make("TaskEntry", prefabs);
        Add<Image>(entry);
        Label("Definition", entry);
        Label("Act", entry);
        GameObject canvas = Make("Canvas");
        GameObject start = Make("StartPopup", canvas, false), complete = Make("TaskCompletePopup", canvas, false);
        Add<SimpleMove>(complete, ("finalPosition", new Vector3(0, 100, 0)), ("time", 0.5f), ("easeType", LeanTweenType.easeOutQuad));
        GameObject need = Make("TaskNeedPopup", canvas, false);
        Add<Image>(need);
        Label("NeedText", need);
        Add<SimpleFade>(need);
        GameObject hint = Make("HintButton", canvas, false);
        Add<SimpleScale>(hint, ("finalSize", new Vector3(1.2f, 1.2f, 1)), ("time", 0.5f));
        GameObject gameOver = Make("GameOverPopup", canvas, false), hintPopup = Make("HintPopup", canvas, false);
        GameObject taskList = Make("TaskPopup", canvas, false), loading = Make("LoadingPopup", canvas, false);
        Add<Loading>(loading);
        GameObject pickup = Make("PickupButton", canvas, false), drop = Make("ThrowButton", canvas, false), shuffle = Make("ShuffleButton", canvas, false);
        Add<pickupItem>(pickup, ("playerCenterPoint", hand));
        Add<Dropitem>(drop, ("powerDisPlayer", Add<Image>(Make("PowerBar", drop))), ("minimumForce", 2f), ("MaxForce", 10f));
        Add<shuffleItem>(shuffle);
        Add<UIController>(Make("UIController", canvas), ("startLevelText", Label("StartLevelText", start, "Sneak in and do your tasks")),
            ("txtNextTask", Label("NextTaskText", complete)), ("txtTaskDone", Label("TaskDoneText", complete)),
            ("gameOverMessage", Label("GameOverMessage", gameOver)), ("popupGameOver", gameOver), ("popupTaskComplete", complete),
            ("popupPause", Make("PausePopup", canvas, false)), ("popupGameStart", start), ("popuploading", loading),
            ("popupGameComplete", Make("GameCompletePopup", canvas, false)), ("popupTasks", taskList),
            ("taskcontainer", Make("TaskContainer", taskList)), ("taskPrefab", entry),
            ("completedAct", new Sprite { name = "done" }), ("UncompleteAct", new Sprite { name = "undone" }),
            ("taskNeedToComplete", need), ("pickupButtun", pickup), ("dropButtun", drop), ("ShuffleButton", shuffle), ("hintButton", hint),
            ("popupAskHint", Make("AskHintPopup", canvas, false)), ("popupHint", hintPopup), ("HintText", Label("HintText", hintPopup)));
        Add<RateUS_Popup>(Make("RateUS", canvas), ("popupRateUs", Make("RateUsPopup", canvas, false)));
        Add<ResetPopup>(Make("ResetPopup", canvas, false), ("Loadingpopup", loading));
    }
}
