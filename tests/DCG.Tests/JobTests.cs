/*
 * Drives the kitchen game through whole jobs with text commands and checks what a player would
 * see: active scenes and panels, label texts, sprite names, fill values, controller fields, saved
 * PlayerPrefs ints and the printed audio and store lines. Load starts at the main menu with the
 * given saved values, and Play goes straight into a level from a level index, a second number and
 * optional saved values. Run plays a list of commands in order, and state carries from one Run
 * call to the next inside a test, so later checks depend on earlier steps. The expected coins
 * follow the level table these checks rely on: targets of 20, 30, 40 and 50 for levels one to
 * four, with clocks of 35 s and 40 s for the first two.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the game, played with the example's commands.</summary>
public class JobTests : KitchenTest
{
    /// <summary>
    /// One hot dog to go, as commands split on '|'. Sausage and ketchup go onto the grill, 3.1 s
    /// lets it cook, a tap moves it off the grill, and 0.6 s lets that finish. The bag is left
    /// where it is so the caller can serve it or throw it away.
    /// </summary>
    const string hotDogToGo = "drag SausageBox Grill|drag KetchupBottle Grill|wait 3.1|tap Grill|wait 0.6";

    /// <summary>
    /// Cooks a hot dog to go and serves the bag at the customer spot with the given number, where 0
    /// is the first spot.
    /// </summary>
    static void HotDog(int spot)
    {
        Run(hotDogToGo.Split('|').Append("drag Bag Spot" + spot).ToArray());
    }

    static string Sprite(string name) { return Find(name).GetComponent<SpriteRenderer>().sprite.name; }

    static float Fill(string name) { return Find(name).GetComponent<Image>().fillAmount; }

    /// <summary>
    /// Finds the current state by testing the state info against each declared state name. First
    /// throws when no name matches, so call it only while the guide animator is playing a state.
    /// </summary>
    static string GuideState()
    {
        Animator anim = Find("Guide").GetComponent<Animator>();
        return anim.states.First(s => anim.GetCurrentAnimatorStateInfo(0).IsName(s.name)).name;
    }

    [Fact]
    public void Launch_ShowsMainMenuBankedCoinsAndMusic()
    {
        // The menu label shows the banked total exactly as saved, and the output must hold the
        // looping music line that AudioSource prints.
        Load(("KEY_COIN_COUNT", 42));
        Assert.True(Active("Main"));
        Assert.Equal("42", Text("Coins"));
        Assert.Contains("audio: game_music (loop)", output.ToString());
    }

    [Fact]
    public void Start_OpensExplainOnFirstPlayAndTargetLater()
    {
        // With nothing saved, the first start opens the explain pages instead of the target panel.
        // The 1.6 s wait lets the menu finish closing.
        Load();
        Run("click OnStartGameClick", "wait 1.6");
        Assert.True(Active("Explain"));
        Assert.False(Active("Main") || Active("Target"));

        // A saved -1 marks the pages as seen, so the same click goes straight to the level 1
        // target: a 35 s clock and 20 coins.
        Load(("KEY_SHOW_EXPLAIN", -1));
        Run("click OnStartGameClick");
        Assert.True(Active("Game"));
        Assert.Equal(new[] { "TARGET 1", "35S", "20" }, new[] { Text("Level"), Text("LevelTime"), Text("TargetCoins") });
    }

    [Fact]
    public void ExplainPages_StepThroughPicturesThenOpenTargetAndAreRemembered()
    {
        Load();
        Run("click OnStartGameClick");
        Assert.Equal("Explain0", Find("ExplainImage").GetComponent<Image>().sprite.name);
        Run("click OnNextExplain");
        Assert.Equal("Explain1", Find("ExplainImage").GetComponent<Image>().sprite.name);
        Run("click OnNextExplain");
        Assert.Equal("Explain2", Find("ExplainImage").GetComponent<Image>().sprite.name);
        Assert.False(Active("Target"));

        // The click after the third picture ends the pages, opens the target and saves -1. The 0.6
        // s wait lets the explain panel close before Active is checked.
        Run("click OnNextExplain", "wait 0.6");
        Assert.False(Active("Explain"));
        Assert.True(Active("Game") && Active("Target"));
        Assert.Equal(-1, PlayerPrefs.GetInt("KEY_SHOW_EXPLAIN"));
    }

    [Fact]
    public void StartLevel_ShowsKitchenRunsClockAndBringsCustomers()
    {
        Play(0, 5);
        Assert.True(Active("Kitchen"));
        Assert.Equal(0, DCG_CookingController.controller.currentStep);
        // Level 1 has a 35 s clock, so after 3.5 s the time bar reads 1 − 3.5/35 = 0.9. The first
        // customer has not come yet and arrives within the next 0.7 s.
        Run("wait 3.5");
        Assert.Null(Customer(0));
        Assert.InRange(Fill("TimeFill"), 0.89f, 0.91f);
        Run("wait 0.7");
        Assert.NotNull(Customer(0));
    }

    [Fact]
    public void Customers_TakeLowestFreeSpotShowMealsOneByOneTurnAngryAndLeave()
    {
        Play(14, 13);
        Run("wait 4.1");
        GameObject first = Customer(0);
        Assert.Equal("CustomerMulti(Clone)", first.name);
        // Level index 14 is level 15, where the first customer orders a three-part pizza. The
        // order fills in one part at a time: Dough alone at first, and all three within 2 s.
        Assert.Equal("Dough", Order(first));
        Run("wait 2");
        Assert.Equal("Dough,Cheese,Tomato", Order(first));
        Run("wait 2");
        // The second customer takes spot 1, the lowest free one, and spot 2 stays empty.
        Assert.NotNull(Customer(1));
        Assert.Null(Customer(2));

        // The wait is 15 s at level 15: angry at 70 %, gone when it ends.
        Run("wait 6");
        // About 10 s of the 15 s have passed since the customer came, about 4 s into the level, so
        // the bar reads just under 0.7. The next 0.5 s crosses the mark.
        Assert.False(Child(first, "Angry").activeSelf);
        Assert.InRange(Child(first, "TimeBar").GetComponent<Slider>().value, 0.65f, 0.7f);
        Run("wait 0.5");
        Assert.True(Child(first, "Angry").activeSelf);
        Assert.Equal("customer_angry", first.GetComponent<SpriteRenderer>().sprite.name);
        // Another 5.8 s runs past the 15 s wait. The customer object is destroyed, which makes it
        // false as a bool, and no coins were earned.
        Run("wait 5.8");
        Assert.False(first);
        Assert.Equal(0, DCG_LevelController.controller.coinCount);
    }

    [Fact]
    public void HotDogToGo_CooksWithKetchupPacksAndPays()
    {
        Play(0, 5);
        // The raw sausage lands after the grill's own four children, as child index 4. The 0.1 s
        // wait lets the drop finish.
        Run("drag SausageBox Grill", "wait 0.1");
        Assert.Equal("RawSausage", Find("Grill").transform.GetChild(4).name);
        // The ketchup becomes the sausage's second child, and the bottle springs back to (-9, -3).
        // Positions are compared as strings, which round to two decimals, so tiny float errors
        // don't fail the check.
        Run("drag KetchupBottle Grill", "wait 2");
        Assert.Equal("Ketchup_(Clone)", Find("Grill").transform.GetChild(4).GetChild(1).name);
        Assert.Equal(new Vector3(-9, -3).ToString(), Find("KetchupBottle").transform.position.ToString());
        Assert.True(Fill("Progress") > 0.3f);
        Run("wait 1", "tap Grill", "wait 0.6");
        Assert.Contains("audio: sound_oven_finish", output.ToString());
        // After the tap and 0.6 s, the grill is back to its four children.
        Assert.Equal(4, Find("Grill").transform.childCount);
        Assert.False(Find("Bag").transform.GetChild(1).gameObject.activeSelf);
        // A hot dog to go pays 10 of level 1's target of 20, and the bag is back to its one child
        // once served.
        Run("drag Bag Spot0", "wait 0.1");
        Assert.Equal("10/20", Text("LevelCoins"));
        Assert.Equal(1, Find("Bag").transform.childCount);
    }

    [Fact]
    public void PlatedHotDog_PutsCookedSausageOnBreadAndPays()
    {
        Play(1, 4);
        // Level index 1 has a target of 30, and a plated hot dog pays 12. The cooked sausage is
        // the plate's third child, after the plate's own child and the bread.
        Run("drag BreadBox Plate", "drag SausageBox Grill", "wait 3.1", "drag Sausage Plate", "wait 4");
        Assert.Equal("Sausage", Find("Plate").transform.GetChild(2).name);
        Run("drag Plate Spot0", "wait 0.1");
        Assert.Equal("12/30", Text("LevelCoins"));
        Assert.Equal(1, Find("Plate").transform.childCount);
    }

    [Fact]
    public void Pizza_StacksToppingsOnceBakesAndPays()
    {
        Play(2, 7);
        // The second CheeseBox drag adds nothing, so the dough holds exactly Cheese and then
        // Tomato.
        Run("drag DoughBox PizzaPlate", "drag CheeseBox PizzaPlate", "drag CheeseBox PizzaPlate", "drag TomatoBox PizzaPlate");
        Assert.Equal(new[] { "Cheese_(Clone)", "Tomato_(Clone)" },
                     Enumerable.Range(0, 2).Select(i => Find("Dough_(Clone)").transform.GetChild(i).name));
        Assert.Equal(2, Find("Dough_(Clone)").transform.childCount);
        Run("drag PizzaPlate Oven", "wait 3.1", "tap Oven", "wait 0.6");

        // The empty plate on the oven takes no packed pizza back, and fails neither then nor once it is served.
        Run("drag DoughBox Grill", "drag PizzaPlate Oven", "wait 0.6");
        // The bag holds its own child plus the packed pizza until the pizza is served, and the
        // pizza then pays 20 of level 3's target of 40.
        Assert.Equal(2, Find("Bag").transform.childCount);
        Run("drag Bag Spot0", "wait 0.1", "drag PizzaPlate Oven", "wait 0.6");
        Assert.Equal("20/40", Text("LevelCoins"));

        // With no cooking controller, an ingredient is still put down.
        DCG_CookingController.controller = null;
        Run("drag DoughBox PizzaPlate");
        Assert.Equal(2, Find("PizzaPlate").transform.childCount);
    }

    [Fact]
    public void RoastFish_CooksOnlyTheHiddenSideFlipsAndPays()
    {
        Play(3, 7);
        Run("drag FishBox FishGrill", "wait 4.1");
        // Only one side grills at first: after 4.1 s one half still shows FishLeft. After a flip
        // and another 4.1 s, both halves show GrilledFish.
        Assert.Equal(new[] { "FishLeft", "GrilledFish" }, new[] { 0, 1 }.Select(i => Find("Fish_(Clone)").transform.GetChild(i).name));
        Run("click FlipFood", "wait 4.1");
        Assert.Equal(new[] { "GrilledFish", "GrilledFish" }, new[] { 0, 1 }.Select(i => Find("Fish_(Clone)").transform.GetChild(i).name));
        // A roast fish pays 25 of level 4's target of 50.
        Run("drag Fish_(Clone) Spot0", "wait 0.1");
        Assert.Equal("25/50", Text("LevelCoins"));

        // The next fish turns at the first click too.
        Run("drag FishBox FishGrill", "click FlipFood");
        Assert.False(Find("Fish_(Clone)").transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void Drinks_ColaServesJuiceStaysLocked()
    {
        Play(0, 3);
        // Juice starts locked, so dragging it gives no choose sound and the customer still wants
        // Cola. Serving Cola pays 5.
        Run("wait 4.1", "drag Juice Spot0", "wait 0.6");
        Assert.DoesNotContain("sound_choose", output.ToString());
        Assert.Equal("Cola", Order(Customer(0)));
        Run("drag Cola Spot0", "wait 0.1");
        Assert.Equal("5/20", Text("LevelCoins"));
    }

    [Fact]
    public void Serving_RightDrinkEarnsWrongFoodSendsAwayPayingOnlyWhatWasEarned()
    {
        Play(0, 1);
        // This customer wants Cola and then a sausage with ketchup. Serving the right drink takes
        // Cola off the order but pays nothing yet.
        Run("wait 4.1", "drag Cola Spot0");
        Assert.Equal("Sausage,Ketchup", Order(Customer(0)));
        Assert.Equal("0/20", Text("LevelCoins"));

        // A sausage without ketchup is the wrong food: a small coin appears and the customer turns
        // angry. Then 0.1 s later only the Cola's 5 is paid and shown as +5, and 1.2 s after that
        // the spot is empty.
        Run("drag SausageBox Grill", "wait 3.1", "tap Grill", "wait 0.6", "drag Bag Spot0");
        Assert.Equal("coin_small", Sprite("Coin(Clone)"));
        Assert.Equal("customer_angry", Customer(0).GetComponent<SpriteRenderer>().sprite.name);
        Run("wait 0.1");
        Assert.Equal("5/20", Text("LevelCoins"));
        Assert.Equal("+5", Text("AddCoin"));
        Run("wait 1.2");
        Assert.Null(Customer(0));
    }

    [Fact]
    public void Trash_TakesCookedFoodPlateFoodPizzaAndBagFood()
    {
        Play(0, 5);
        Run("drag SausageBox Grill", "wait 3.1", "drag Sausage Trash", "wait 0.1");
        Assert.False(Active("Sausage"));
        Run("drag BreadBox Plate", "drag Plate Trash", "wait 0.1");
        Assert.Equal(1, Find("Plate").transform.childCount);
        Run("drag DoughBox PizzaPlate", "drag PizzaPlate Trash", "wait 0.1");
        Assert.False(Active("Dough_(Clone)"));
        // Throwing the pizza away sets the cooking step back to 0.
        Assert.Equal(0, DCG_CookingController.controller.currentCookingStep);
        Run(hotDogToGo.Split('|'));
        Run("drag Bag Trash", "wait 0.1");
        Assert.Equal(1, Find("Bag").transform.childCount);
        // Four things are thrown away, and each prints one sound_delete line: the cooked sausage,
        // the plate's bread, the pizza dough and the bagged hot dog. Splitting the output on that
        // word gives one more piece than there are matches, so the count is Length − 1.
        Assert.Equal(4, output.ToString().Split("sound_delete").Length - 1);
    }

    [Fact]
    public void LevelEnd_FailOpensOverBanksCoinsStopsCustomersAndCleans()
    {
        Play(0, 3, ("KEY_COIN_COUNT", 3));
        // The 35 s clock runs out at 4.1 + 31 = 35.1 s with 5 of the 20 target earned. That fails
        // the level, and the banked 3 plus 5 makes 8.
        Run("wait 4.1", "drag Cola Spot0", "drag SausageBox Grill", "wait 31");
        Assert.True(Active("Over") && Active("Fail"));
        Assert.False(Active("Restart"));
        Assert.Equal(new[] { "5", "20" }, new[] { Text("FailCoins"), Text("FailTarget") });
        Assert.Contains("audio: sound_fail", output.ToString());
        Assert.Equal(8, DCG_DataManager.instance.coinCount);
        // The end of the level clears the grill back to its four children, and within 8 s every
        // customer spot is empty.
        Assert.Equal(4, Find("Grill").transform.childCount);
        Run("wait 8");
        Assert.True(Enumerable.Range(0, 3).All(i => Customer(i) == null));
    }

    [Fact]
    public void NextLevel_AfterSuccessShowsHarderTarget()
    {
        Play(0, 11);
        Run("wait 4.1");
        HotDog(0);
        Run("wait 0.5");
        HotDog(1);
        // Two hot dogs at 10 each reach level 1's target of 20 exactly. When the clock runs out
        // the level succeeds, index 1 is saved as finished and the 20 is banked.
        Run("wait 25");
        Assert.True(Active("Success"));
        Assert.Equal("20", Text("SuccessCoins"));
        Assert.Contains("audio: sound_success", output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("KEY_FINISH_LEVEL_INDEX"));
        Assert.Equal(20, DCG_DataManager.instance.coinCount);

        Run("click OnNextLevelClick", "wait 0.6");
        Assert.False(Active("Over"));
        Assert.Equal(new[] { "TARGET 2", "40S", "30" }, new[] { Text("Level"), Text("LevelTime"), Text("TargetCoins") });
        Assert.Equal(28, DCG_CustomerController.controller.customerWaitTime);
        Assert.Equal(2, DCG_CustomerController.controller.orderFoodIndexMax);

        // The new level's first pay pops up in full.
        UnityEngine.Random.InitState(5);
        Run("click OnStartTargetClick", "wait 4.1");
        HotDog(0);
        Assert.Equal("+10", Text("AddCoin"));
    }

    [Fact]
    public void RestartByCoins_PaysLevelTimesTenOrOpensStore()
    {
        Play(1, 3, ("KEY_COIN_COUNT", 15));
        Run("wait 40.5");
        Assert.True(Active("Restart"));
        Assert.Equal("20", Text("RestartCost"));
        Assert.Equal(0, PlayerPrefs.GetInt("KEY_FINISH_LEVEL_INDEX"));
        // Restarting level 2 costs 2 × 10 = 20, more than the 15 banked, so the click opens the
        // store and takes nothing.
        Run("click OnRestartGameByCoin");
        Assert.True(Active("Store"));
        Assert.Equal(15, DCG_DataManager.instance.coinCount);

        // Pack 0 adds 100, so the second click can pay: 15 + 100 − 20 = 95, and level index 1 is
        // saved as finished.
        Find("UI").GetComponent<DCG_UI_Cooking>().IAP_AddCoinCall("0");
        Run("click OnRestartGameByCoin", "wait 0.6");
        Assert.Equal(95, DCG_DataManager.instance.coinCount);
        Assert.Equal(1, PlayerPrefs.GetInt("KEY_FINISH_LEVEL_INDEX"));
        Assert.False(Active("Over"));
        Assert.Equal("TARGET 2", Text("Level"));
        Run("click OnStartTargetClick", "wait 1");
        Assert.Equal("0/30", Text("LevelCoins"));
        // Level 2's 40 s clock reads about 39 after 1 s.
        Assert.InRange(DCG_LevelController.controller.countDownTime, 38.9f, 39.1f);
    }

    [Fact]
    public void RestartByVideo_WithNoVideoShowsDialogThatCloses()
    {
        Play(0, 3);
        // NativePlugin.ShowVideoAd returns false, so asking for a video restart opens the no-ads
        // dialog over the Over panel.
        Run("wait 35.5", "click OnRestartGameByVideo");
        Assert.Equal("No ads can be viewed, please choose other ways.", Text("DialogText"));
        Assert.True(Active("Over"));
        Run("click OnDialogCloseClick", "wait 0.6");
        Assert.False(Active("Dialog"));
    }

    [Fact]
    public void PauseAndResume_StopAndRestartClockCustomersAndCooking()
    {
        Play(0, 5);
        Run("drag SausageBox Grill", "wait 1", "click OnPauseClick");
        float clock = DCG_LevelController.controller.countDownTime, cooked = Fill("Progress");
        Run("wait 5");
        // While paused, the pause panel still reaches full scale, but the clock, the cooking fill
        // and the customer arrival all stand still for the 5 s.
        Assert.Equal(1f, Find("Pause").transform.localScale.x);
        Assert.Equal(clock, DCG_LevelController.controller.countDownTime);
        Assert.Equal(cooked, Fill("Progress"));
        Assert.Null(Customer(0));

        Run("click OnResumeClick", "wait 3");
        Assert.True(DCG_LevelController.controller.countDownTime < clock);
        Assert.True(Fill("Progress") > cooked);
        Assert.NotNull(Customer(0));
        // 0.6 s after resuming, the pause panel has gone.
        Run("wait 0.6");
        Assert.False(Active("Pause"));
    }

    [Fact]
    public void Home_ReloadsMainMenuKeepingCoinsAndProgress()
    {
        Play(1, 5, ("KEY_COIN_COUNT", 30));
        DCG_DataManager bank = DCG_DataManager.instance;
        // Going home from the pause reloads the main menu. The data manager stays the same single
        // root object, time runs at full speed again, and the saved coins and level are kept.
        Run("click OnPauseClick", "click OnHomeClick", "wait 0.1");
        Assert.True(Active("Main"));
        Assert.False(Active("Kitchen") || Active("Pause"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Same(bank, DCG_DataManager.instance);
        Assert.Single(Engine.roots, r => r.name == "DataManager");
        Assert.Equal("30", Text("Coins"));
        Assert.Equal(2, DCG_LevelController.controller.currentLevel);
    }

    [Fact]
    public void Sound_TogglesMusicAndSoundsAndIsRemembered()
    {
        Load();
        // Switching the toggle off silences even the button click, so the cleared output stays
        // empty.
        Run("toggle");
        output.GetStringBuilder().Clear();
        Run("click OnShopClick");
        Assert.Equal("", output.ToString());
        Assert.False(Find("Sound").GetComponent<Toggle>().isOn);

        // KitchenScene.Start begins a fresh run, and with the saved sound setting off, no music
        // line appears. Switching it on again saves 1 under KEY_SOUND_OPEN.
        KitchenScene.Start();
        Assert.DoesNotContain("audio", output.ToString());
        Run("toggle", "click OnShopClick");
        Assert.Contains("audio: game_music (loop)", output.ToString());
        Assert.Contains("audio: sound_button_click", output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("KEY_SOUND_OPEN"));
    }

    [Fact]
    public void Shop_SellsJuiceOnceAndOpensStoreWhenCoinsAreShort()
    {
        Load(("KEY_COIN_COUNT", 10), ("KEY_SHOW_EXPLAIN", -1));
        Run("click OnShopClick");
        Assert.Equal("20", Text("Price"));
        // The 10 banked coins are short of the juice's price of 20, so the coin unlock opens the
        // store and the juice stays locked.
        Run("click OnUnlockByCoinClick 0");
        Assert.True(Active("Store") && Active("JuiceLockImage"));

        Find("UI").GetComponent<DCG_UI_Cooking>().IAP_AddCoinCall("0");
        // After pack 0 adds 100, the first unlock costs 20, and the repeat click and the IAP
        // unlock take nothing more: 10 + 100 − 20 = 90.
        Run("click OnUnlockByCoinClick 0", "click OnUnlockByCoinClick 0", "click OnUnlockByIAPClick 0");
        Assert.Equal(90, DCG_DataManager.instance.coinCount);
        Assert.False(Active("JuiceLockImage") || Active("JuicePrice"));

        output.GetStringBuilder().Clear();
        // With juice unlocked, dragging it onto Cola in the level now gives the choose sound.
        Run("click OnShopCloseClick", "click OnStartGameClick", "click OnStartTargetClick", "drag Juice Cola");
        Assert.Contains("audio: sound_choose", output.ToString());
    }

    [Fact]
    public void Store_ShowsPacksAndBuyingAnswersUnpaid()
    {
        Load();
        Run("click OnCoinClick");
        Assert.Equal(new[] { "$0.99", "100" }, new[] { Text("Money"), Text("PackCoins") });
        // Buying goes to NativePlugin.IAPBuy, which only prints an unpaid line, so the coins stay
        // 0. Calling the store's own callback with pack 1 then adds 500.
        Run("click OnIAPClick 0");
        Assert.Contains("store: coin_0 not paid", output.ToString());
        Assert.Equal(0, DCG_DataManager.instance.coinCount);

        Find("UI").GetComponent<DCG_UI_Cooking>().IAP_AddCoinCall("1");
        Assert.Equal(500, DCG_DataManager.instance.coinCount);
        Run("click OnStoreCloseClick", "wait 0.6");
        Assert.False(Active("Store"));
    }

    [Fact]
    public void MoreGames_IsHandedToTheStoreStandInWhichShowsNothing()
    {
        Load();
        // NativePlugin.ShowMoreGame does nothing, so only the click sound follows and no other
        // panel opens.
        Run("click OnMoreGameClick");
        Assert.Contains("audio: sound_button_click", output.ToString());
        Assert.True(Active("Main"));
        Assert.DoesNotContain(new[] { "Game", "Shop", "Store", "Dialog" }, Active);
    }

    [Fact]
    public void Progress_IsKeptAcrossRuns()
    {
        Load();
        // One run buys 100 coins, unlocks juice for 20, turns the sound off and reads all three
        // explain pages. The fresh run after KitchenScene.Start must read back 80 coins, sound
        // off, the pages as seen and the juice unlocked.
        Find("UI").GetComponent<DCG_UI_Cooking>().IAP_AddCoinCall("0");
        Run("click OnShopClick", "click OnUnlockByCoinClick 0", "click OnShopCloseClick", "toggle",
            "click OnStartGameClick", "click OnNextExplain", "click OnNextExplain", "click OnNextExplain");

        KitchenScene.Start();
        Assert.Equal("80", Text("Coins"));
        Assert.False(Find("Sound").GetComponent<Toggle>().isOn);
        Run("click OnStartGameClick");
        Assert.True(Active("Target"));
        Assert.False(Active("Explain"));
        Run("click OnStartTargetClick", "wait 0.1");
        Assert.True(Active("Juice"));
        Assert.False(Active("JuiceLock"));
    }

    [Fact]
    public void Guide_PlaysEachStepOnFirstPlayOnlyThenGoes()
    {
        // The guide moves on with each step of the first pizza, from Guide0 through Guide1 and
        // Guide4 to Guide5 after the oven tap, and it leaves at the next job.
        Play(0, 5);
        Run("wait 0.1");
        Assert.Equal("Guide0", GuideState());
        Run("drag DoughBox PizzaPlate", "wait 0.1");
        Assert.Equal("Guide1", GuideState());
        Run("drag CheeseBox PizzaPlate", "drag PizzaPlate Oven", "wait 0.1");
        Assert.Equal("Guide4", GuideState());
        Run("wait 3.1", "tap Oven", "wait 0.6");
        Assert.Equal("Guide5", GuideState());
        Run("drag SausageBox Grill");
        Assert.False(Active("Guide"));

        // The following Play, at level index 1, starts with no guide.
        Play(1, 5);
        Assert.False(Active("Guide"));
    }
}
