/*
 * Plays the game end to end under xUnit by sending text commands to Program.Do and checking scene
 * objects, PlayerPrefs values and the console output captured in the log field. Each test gets a
 * new instance. Its constructor points PlayerPrefs at a new temporary file, redirects the console
 * and starts the program, and Dispose clears Billing.paid afterwards. Many tests begin with "wait
 * 3" to get past the splash scene into Main, or with "load Gameplay" to go straight to the level.
 * Parallel runs are turned off because the tests share static state such as Time.timeScale, the
 * console, PlayerPrefs.path and the scene objects.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a part of the game through the example's scenes and commands.</summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Collects every console line written after the constructor, so a test can search it for lines
    /// such as "Sound: click", ad messages or "Analytics event: ...".
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        // A fresh temporary file for each test, so cash, tasks and other saved progress from one
        // test never carry into the next.
        PlayerPrefs.path = Path.GetTempFileName();
        // Redirected before Program.Start, so lines written during start-up also land in the log.
        Console.SetOut(log);
        Program.Start();
    }

    /// <summary>
    /// Billing.paid is static and survives between tests, so a paid purchase in one test must not
    /// let purchases succeed in a later one.
    /// </summary>
    public void Dispose() => Billing.paid = false;

    /// <summary>
    /// Runs the commands in order, each command finishing before the next starts.
    /// </summary>
    static void Do(params string[] commands) => Array.ForEach(commands, c => Program.Do(c));
    /// <summary>
    /// Converts the result of Find to bool, so a name that is not found counts as not shown.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name);
    /// <summary>
    /// Throws if the object is not found or has no Text, which fails the test.
    /// </summary>
    static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static Transform At(string name) => GameObject.Find(name).transform;

    [Fact]
    public void StartLoadsTheMainMenuWithGunOneAndCash()
    {
        // The scene switch comes at 3 waited seconds (2.9 + 0.1) even with timeScale at 0.5, so
        // the splash delay does not follow timeScale.
        Time.timeScale = 0.5f;
        Do("wait 2.9");
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        Do("wait 0.1");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.True(Shown("Gun1") && Shown("PlayButton1") && !Shown("BuyButton1"));
        Assert.Equal("10000", TextOf("CashText"));
        // The cash display must follow the saved value: 10000 with -1000 applied gives 9000, shown
        // after a 0.02 s wait.
        PrefsManager.setTotalCash(-1000);
        Do("wait 0.02");
        Assert.Equal("9000", TextOf("CashText"));
    }

    [Fact]
    public void ChoosingAndBuyingGuns()
    {
        // Gun 2 is locked, so it shows a buy button and a price instead of a play button, and
        // selecting it hides gun 1's model.
        Do("wait 3", "WeaponSelection OnClickGunButton 2");
        Assert.Equal(2, PrefsManager.getSelectedGun());
        Assert.True(Shown("BuyButton2") && Shown("Price2") && !Shown("PlayButton2") && !Shown("Gun1"));
        CanvasGroup canvas = GameObject.Find("Canvas").GetComponent<CanvasGroup>();
        // 10000 cash is not enough for gun 2, so the not-enough-cash popup opens, and the canvas
        // stops taking input while any popup is up.
        Do("WeaponSelection OnClickBuy");
        Assert.True(Shown("NotEnoughCashPopup") && !Shown("BuyPopup") && !canvas.interactable);
        Do("WeaponSelection OnClickNotEnoughCashOK");
        Assert.True(!Shown("NotEnoughCashPopup") && canvas.interactable);
        Do("WeaponSelection OnClickGunButton 0", "WeaponSelection OnClickBuy");
        Assert.True(Shown("BuyPopup") && !canvas.interactable);
        Do("WeaponSelection OnClickNo");
        Assert.True(!Shown("BuyPopup") && canvas.interactable);
        // Buying gun 0 takes cash from 10000 to 7500, a price of 2500, and swaps its buy button
        // for a play button.
        Do("WeaponSelection OnClickBuy", "WeaponSelection OnClickYes");
        Assert.Equal(7500, PrefsManager.getTotalCash());
        Assert.True(Shown("PlayButton0") && !Shown("BuyButton0") && !Shown("BuyPopup") && canvas.interactable);
    }

    [Fact]
    public void ClickSoundPlaysOnlyWhenSoundsIsTrue()
    {
        // With no "Sounds" pref saved, no click is logged. The value must be the string "True" for
        // the sound to play.
        Do("wait 3", "WeaponSelection sounds");
        Assert.DoesNotContain("Sound: click", log.ToString());
        PlayerPrefs.SetString("Sounds", "True");
        Do("WeaponSelection sounds");
        Assert.Contains("Sound: click", log.ToString());
    }

    [Fact]
    public void UnpaidPurchaseGrantsNothingAndTheAdsTestButtonsShowTheirAds()
    {
        // Billing.paid is false here, so the purchase fails and cash stays at 10000. Each ads-test
        // button must log its own line, checked below.
        Do("wait 3", "Store InAppPurchase cp1", "AdsTest inAppCall", "AdsTest admobInterStitial", "AdsTest unityVideoSkipable",
            "AdsTest unityVideoRewarded", "AdsTest chartboostInterstitial", "AdsTest firbaseEventCall", "Store close");
        Assert.Equal(10000, PrefsManager.getTotalCash());
        Assert.False(Shown("Store"));
        foreach (string line in new[] { "Purchase of cp1 failed", "AdMob shows interstitial", "Unity Ads shows skippable video",
            "Unity Ads shows rewarded video", "Chartboost shows interstitial", "Analytics event: Test_Event" })
            Assert.Contains(line, log.ToString());
    }

    [Fact]
    public void PaidPurchaseAddsTheProductsCash()
    {
        // A paid purchase of cp1 adds 5000: 10000 becomes 15000.
        Billing.paid = true;
        Do("wait 3", "Store InAppPurchase cp1");
        Assert.Equal(15000, PrefsManager.getTotalCash());
    }

    [Fact]
    public void RewardedVideosGiveTheRewardOfTheirTag()
    {
        // The rewarded video set up first gives free cash of 1000 (10000 to 11000).
        Do("wait 3", "AdsTest unityVideoRewarded", "WeaponSelection OnClickFreeCash");
        Assert.Equal("11000", TextOf("CashText"));
        // The hint trigger is reached only after the key is picked up, and the hint expected for
        // that state is "Take the key first".
        Do("load Gameplay", "enter Key Player", "PickupButton btnPickupItem", "enter ShowHint Player");
        Assert.True(Shown("HintButton"));
        Do("ShowHint ShowHintPopup");
        Assert.True(Shown("AskHintPopup"));
        Do("ShowHint btnGetHint");
        Assert.True(!Shown("AskHintPopup") && Shown("HintPopup"));
        Assert.Equal("Take the key first", TextOf("HintText"));
        Do("ShowHint ClosePopup");
        Assert.False(Shown("HintPopup"));
        Do("TaskManager GameOver", "wait 2");
        // Set directly so the test can check that the watch-video reward clears the flag along
        // with the popup.
        LevelsController.isGameOver = true;
        Do("UIController OnCLickWatchVideo");
        Assert.False(Shown("GameOverPopup") || LevelsController.isGameOver);
    }

    [Fact]
    public void GameplayStartsAtAStartPointWithTheTaskList()
    {
        Do("load Gameplay");
        Vector3 p = At("Player").position;
        // The player starts at one of two points, so either one may match, within 1e-4.
        Assert.True((p - At("StartA").position).magnitude < 1e-4 || (p - At("StartB").position).magnitude < 1e-4);
        Assert.True(Shown("StartPopup") && Shown("TaskPopup"));
        // The container holds 3 children, and child 1 is the first task's entry, with a sprite for
        // its state, its text and its act label.
        Transform entry = At("TaskContainer").GetChild(1);
        Assert.Equal(3, At("TaskContainer").childCount);
        Assert.Equal("undone", entry.GetComponent<Image>().sprite.name);
        Assert.Equal("Sneak into the basement", entry.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("Act # 1", entry.GetChild(1).GetComponent<Text>().text);
        Do("UIController OnCLickLevelStart");
        Assert.False(Shown("StartPopup"));
        Do("UIController OnClickShowPopup ResetPopup");
        Assert.True(Shown("ResetPopup"));
        // Replay brings back the start popup but not the task or reset popups.
        Do("UIController OnCLickReplay");
        Assert.True(Shown("StartPopup") && !Shown("TaskPopup") && !Shown("ResetPopup"));
    }

    [Fact]
    public void TaskListPauseAndHome()
    {
        // Opening the task panel pauses time (timeScale 0) and shows the pause interstitial, and
        // closing it sets timeScale back to 1.
        Do("load Gameplay", "UIController OnClickShowTaskPanel");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("AdMob shows pause interstitial", log.ToString());
        Do("UIController OnClickHideTaskPanel");
        Assert.True(Time.timeScale == 1 && !Shown("TaskPopup"));
        Do("UIController OnCLickPause");
        Assert.True(Time.timeScale == 0 && Shown("PausePopup"));
        Do("UIController OnCLickUnPause");
        Assert.True(Time.timeScale == 1 && !Shown("PausePopup"));
        // Going home from pause must bring timeScale back to 1, or the menu would stay frozen.
        Do("UIController OnCLickPause", "UIController OnCLickHome");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void WalkInTaskWaitsForItsDependencyThenCompletes()
    {
        // Entering the basement before the key leaves it in place and says what is still needed.
        Do("load Gameplay", "enter Basement Player");
        Assert.True(Shown("Basement"));
        Assert.Equal("Find the key", TextOf("NeedText"));
        // With the key taken, the same entry completes task 1: the trigger and door go, the task
        // is saved as 1, and the popup names this task and the next.
        Do("enter Key Player", "PickupButton btnPickupItem", "enter Basement Player");
        Assert.False(Shown("Basement") || Shown("BasementDoor"));
        Assert.Contains("Sound: task done", log.ToString());
        Assert.Contains("Analytics event: TaskComplete_1", log.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("Task1"));
        Assert.Equal("Sneak into the basement", TextOf("TaskDoneText"));
        Assert.Equal("Knock over the vase", TextOf("NextTaskText"));
        Assert.Equal("done", At("TaskContainer").GetChild(1).GetComponent<Image>().sprite.name);
        Do("wait 1");
        // One second after completion a sparkle appears at a fixed place.
        Assert.Equal(new Vector3(4, -3, 6), At("Sparkle(Clone)").position);
        Do("wait 4");
        Assert.False(Shown("TaskCompletePopup"));
        // After replay, completed tasks stay done, so the basement and key stay gone while the
        // vase, still undone, remains.
        Do("UIController OnCLickReplay");
        Assert.True(!Shown("Basement") && !Shown("Key") && Shown("Vase"));
    }

    [Fact]
    public void PickUpCarryThrowAndShuffle()
    {
        Do("load Gameplay", "enter Key Player");
        Assert.True(Shown("PickupButton"));
        // The pickup button follows the trigger and is hidden again on leave.
        Do("leave Key Player");
        Assert.False(Shown("PickupButton"));
        Do("enter Key Player", "PickupButton btnPickupItem");
        Assert.True(PlayerPrefs.GetInt("Task0") == 1 && !Shown("Key") && !Shown("PickupButton"));
        // One held item shows the throw button but no shuffle button. A second item (the brick,
        // met by collision) adds shuffle, and only the item in hand is visible.
        Do("enter Ball Player", "PickupButton btnPickupItem");
        Assert.Equal("HandPoint", At("Ball").parent.gameObject.name);
        Assert.True(Shown("ThrowButton") && !Shown("ShuffleButton"));
        Do("hit Brick Player", "PickupButton btnPickupItem");
        Assert.True(Shown("ShuffleButton") && Shown("Brick") && !Shown("Ball"));
        // NextItem swaps between the two held items in turn.
        Do("ShuffleButton NextItem");
        Assert.True(Shown("Ball") && !Shown("Brick"));
        Do("ShuffleButton NextItem");
        Assert.True(Shown("Brick") && !Shown("Ball"));

        // A 90 degree turn about up makes the throw direction differ from the default forward, so
        // the velocity check really follows the camera.
        At("MainCamera").rotation = Quaternion.AngleAxis(90, Vector3.up);
        // One second of holding fills the power bar to 0.6.
        Do("ThrowButton OnPointerEnter", "wait 1");
        Assert.Equal(0.6f, At("PowerBar").GetComponent<Image>().fillAmount, 3);
        Transform brick = At("Brick");
        // Release unparents the brick and sets its velocity to camera forward times 7, and both
        // buttons hide during the throw.
        Do("ThrowButton OnPointerExit");
        Assert.Null(brick.parent);
        Assert.True((brick.GetComponent<Rigidbody>().velocity - At("MainCamera").forward * 7).magnitude < 1e-4);
        Assert.False(Shown("ThrowButton") || Shown("ShuffleButton"));
        // After 0.5 s the remaining ball comes into the hand. Throwing it, the last item, leaves
        // no throw button.
        Do("wait 0.5");
        Assert.True(Shown("ThrowButton") && Shown("Ball"));
        Do("ThrowButton OnPointerEnter", "ThrowButton OnPointerExit", "wait 0.5");
        Assert.False(Shown("ThrowButton"));
    }

    [Fact]
    public void BumpsCompleteTasksAndHardThrowsBreakGlass()
    {
        // Bumping the vase completes task 2 and removes it.
        Do("load Gameplay", "hit Vase Player");
        Assert.True(PlayerPrefs.GetInt("Task2") == 1 && !Shown("Vase"));
        Do("hit Brick Player");
        Assert.True(Shown("PickupButton"));
        // The ball touching the glass, whether held or quickly thrown, leaves the glass whole.
        Do("enter Ball Player", "PickupButton btnPickupItem", "hit Ball Glass");
        Assert.True(Shown("PickupButton") && Shown("Glass"));
        Do("ThrowButton OnPointerEnter", "ThrowButton OnPointerExit", "hit Ball Glass");
        Assert.True(Shown("Glass"));
        // A brick thrown after 2 s of charging breaks the glass.
        Do("hit Brick Player", "PickupButton btnPickupItem", "ThrowButton OnPointerEnter", "wait 2", "ThrowButton OnPointerExit", "hit Brick Glass");
        Assert.False(Shown("Glass"));
    }

    [Fact]
    public void GameOverShowsTheHintAndRateUsOnlyOnce()
    {
        // Game over first disables player input and switches to the neighbour's camera, and the
        // popup comes a second later.
        Do("load Gameplay", "TaskManager GameOver");
        Assert.False(At("Player").GetComponent<InputControl>().enabled);
        Assert.True(Shown("NeighbourCamera") && !Shown("GameOverPopup"));
        Do("wait 1");
        // The popup shows with the hint for the current task while time still runs, and time stops
        // one second later.
        Assert.True(Shown("GameOverPopup") && Shown("RateUsPopup") && Time.timeScale == 1);
        Assert.Equal("The key lies by the stairs", TextOf("GameOverMessage"));
        Assert.Contains("AdMob shows interstitial", log.ToString());
        Assert.Contains("Analytics event: FailedOnTask_", log.ToString());
        Do("wait 1");
        Assert.Equal(0, Time.timeScale);
        // In a second game over in the same run, the rate-us popup is not shown again.
        Do("UIController OnCLickReplay", "TaskManager GameOver", "wait 1");
        Assert.True(Shown("GameOverPopup") && !Shown("RateUsPopup"));
    }

    [Fact]
    public void TheLastTaskCompletesTheGameAndWipesProgress()
    {
        // Tasks 2 and 1 are done in this order, but the game is not complete yet.
        Do("load Gameplay", "hit Vase Player", "enter Key Player", "PickupButton btnPickupItem", "enter Basement Player");
        Assert.Contains("TaskComplete_2", log.ToString());
        Assert.Contains("TaskComplete_1", log.ToString());
        Assert.False(Shown("GameCompletePopup"));
        // Taking the hint on the final step must not raise an exception. The game completes one
        // second later.
        Do("enter ShowHint Player", "ShowHint btnGetHint");
        Assert.DoesNotContain("Exception", log.ToString());
        Do("wait 1");
        Assert.True(Shown("GameCompletePopup") && Shown("RateUsPopup"));
        // Completion wipes task progress and sets isFirstTime back to 1.
        Assert.Equal(0, PlayerPrefs.GetInt("Task1"));
        Assert.Equal(1, PlayerPrefs.GetInt("isFirstTime"));
        Assert.Contains("Analytics event: Game_Complete", log.ToString());
    }

    [Fact]
    public void ResetWipesProgressAndReloadsGameplay()
    {
        // Cancel only closes the reset popup.
        Do("load Gameplay", "enter Key Player", "PickupButton btnPickupItem", "UIController OnClickShowPopup ResetPopup", "ResetPopup btnCancel");
        Assert.False(Shown("ResetPopup"));
        // Continuing a reset from pause restores timeScale 1, clears task 0 at once and shows
        // loading for between 0.7 and 0.8 s, after which the key is back.
        Do("UIController OnCLickPause", "UIController OnClickShowPopup ResetPopup", "ResetPopup btnContinue");
        Assert.True(Shown("LoadingPopup") && Time.timeScale == 1);
        Assert.Equal(0, PlayerPrefs.GetInt("Task0"));
        Do("wait 0.7");
        Assert.True(Shown("LoadingPopup"));
        Do("wait 0.1");
        Assert.True(Shown("Key") && !Shown("LoadingPopup"));
    }

    [Fact]
    public void AnimationsPlayOnEnable()
    {
        // Checked 0.4 s after all four objects are shown, partway through their animations.
        Do("load Gameplay", "enter Basement Player", "hit Vase Player", "enter ShowHint Player", "wait 0.4");
        Image need = GameObject.Find("TaskNeedPopup").GetComponent<Image>();
        Assert.InRange(need.color.a, 0.1f, 0.4f);
        Assert.Equal(0, At("TaskCompletePopup").position.y);
        Assert.True(At("HintButton").localScale.x > 1.1f);
        Assert.True(At("Ball").forward.x > 0.9f);
        Do("wait 0.6");
        // At 1.0 s the slide and pulse have ended, and the fade ends by 2.2 s.
        Assert.Equal(100, At("TaskCompletePopup").position.y);
        Assert.True(At("HintButton").localScale.x < 1.05f);
        Do("wait 1.2");
        Assert.Equal(1, need.color.a);
    }

    [Fact]
    public void SavedRecordsSurviveARestart()
    {
        PrefsManager.setLevelsStars(2, 3);
        PrefsManager.setLevelBestTime(2, 95);
        PrefsManager.setCurrentLevel(4);
        PrefsManager.setCurrentLevelStatus(4, PrefsManager.completed);
        PrefsManager.setLevelCompleteStatus(2, PrefsManager.yes);
        PrefsManager.setGunStatus(2, PrefsManager.unLocked);
        // Setting the path to itself stands for a restart, and the reads below must return the
        // values saved before it.
        PlayerPrefs.path = PlayerPrefs.path;
        Assert.Equal(3, PrefsManager.getLevelsStars(2));
        Assert.Equal(95, PrefsManager.getLevelBestTime(2));
        Assert.Equal(4, PrefsManager.getCurrentLevel());
        Assert.Equal("Completed", PrefsManager.getCurrentLevelStatus(4));
        Assert.Equal("Yes", PrefsManager.getLevelCompleteStatus(2));
        // A level with no saved status reads as the text "Null".
        Assert.Equal("Null", PrefsManager.getLevelCompleteStatus(3));
        Assert.Equal("Unlocked", PrefsManager.getGunStatus(2));
    }
}
