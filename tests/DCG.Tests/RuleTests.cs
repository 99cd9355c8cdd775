/*
 * These tests check the game's own classes inside the loaded kitchen scene, running one at a time
 * because the assembly disables parallel tests. Each test first calls Load or Play from the base
 * class, which resets PlayerPrefs and the scene. Customers are made from the controller's first
 * prefab under a fixed random seed. Dishes are bare GameObject trees, and private fields are read
 * or set through reflection. Time is advanced with wait commands, so payouts and departures have
 * happened before coin counts, names or destroyed objects are checked.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, in the loaded kitchen scene.</summary>
public class RuleTests : KitchenTest
{
    /// <summary>A customer of the scene's prefab; seed 2 orders the food alone, seed 0 food and a drink.</summary>
    static DCG_Customer customer(int menu, int seed, int drink = 0)
    {
        // Seeding right before InitCustomer fixes its random choices, so the same seed gives the
        // same order on every run.
        UnityEngine.Random.InitState(seed);
        var c = Object.Instantiate(DCG_CustomerController.controller.customerPrefabs[0]).GetComponent<DCG_Customer>();
        c.InitCustomer(menu, drink, 20);
        return c;
    }

    /// <summary>
    /// The root is counted as a piece like each child, and no components are added, so CheckFood
    /// has only GameObject names to go on.
    /// </summary>
    static Transform dish(string name, params string[] parts)
    {
        var root = new GameObject(name);
        foreach (string part in parts)
        {
            new GameObject(part).transform.SetParent(root.transform);
        }
        return root.transform;
    }

    static bool leaving(DCG_Customer c)
    {
        // If the field is renamed, GetField returns null and this call throws, which fails the
        // test.
        return (bool)typeof(DCG_Customer).GetField("isLeave", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(c);
    }

    [Fact]
    public void CheckFood_MatchesNamesBeforeTheSplitIgnoringPlatePartsAndScoresMissingAndExtraPieces()
    {
        Load();
        // Names are cut at the first underscore, so "Cheese_x" counts as Cheese, and the order of
        // the pieces does not matter.
        Assert.True(customer(2, 2).CheckFood(dish("Dough_(Clone)", "Tomato_(Clone)", "Cheese_x")));
        // The Plate root and its PlatePoint child are passed over, leaving Bread and Sausage to
        // match menu 1.
        Assert.True(customer(1, 2).CheckFood(dish("Plate", "PlatePoint", "Bread_(Clone)", "Sausage")));
        Assert.True(customer(0, 2).CheckFood(dish("Sausage", "Done", "Ketchup_(Clone)")));

        DCG_Customer missing = customer(2, 0), extra = customer(2, 2), twice = customer(3, 2);
        Assert.False(missing.CheckFood(dish("Dough_(Clone)", "Cheese_(Clone)")));
        Assert.False(extra.CheckFood(dish("Dough_(Clone)", "Cheese_(Clone)", "Tomato_(Clone)", "Ketchup_(Clone)")));
        // Menu 3 lists GrilledFish twice, so one GrilledFish plus a BurntFish falls short.
        Assert.False(twice.CheckFood(dish("Fish_(Clone)", "GrilledFish", "BurntFish")));
        // Any failed check starts the customer leaving.
        Assert.True(leaving(missing) && leaving(extra) && leaving(twice));
        Assert.Equal("customer_angry", missing.GetComponent<SpriteRenderer>().sprite.name);

        // With 60 % enough, two of three pieces pay two thirds of 20; the three served above pay 20 + 12 + 10.
        DCG_Customer partial = customer(2, 2);
        // The threshold is lowered on a fresh customer only, so the earlier customers keep their
        // own.
        typeof(DCG_Customer).GetField("foodInspecPercentage", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(partial, 0.6f);
        Assert.True(partial.CheckFood(dish("Dough_(Clone)", "Tomato_(Clone)")));
        // Coins arrive a moment after the check, not inside CheckFood itself.
        Run("wait 0.1");
        // Two thirds of 20 is 13.33, and it lands as 13 on top of 42.
        Assert.Equal(42 + 13, DCG_LevelController.controller.coinCount);
        Run("wait 1.2");
        // Unity's bool conversion is false once an object is destroyed, so by now all three
        // customers are gone.
        Assert.False(missing || extra || partial);
    }

    [Fact]
    public void CheckDrink_NeedsTheExactNameAndAShownDrinkOrder()
    {
        Load();
        DCG_Customer served = customer(0, 0, 1), wrong = customer(0, 0), noDrink = customer(0, 2);
        // Drink 1 is Juice, and it matches here only by its exact name.
        Assert.True(served.CheckDrink("Juice"));
        Assert.False(leaving(served));
        Assert.False(wrong.CheckDrink("Cola_(Clone)"));
        // With seed 2 no drink is ordered, so any drink fails.
        Assert.False(noDrink.CheckDrink("Cola"));
        Assert.True(leaving(wrong) && leaving(noDrink));

        // Leaving when served in part pays the drink alone.
        Assert.False(served.CheckFood(dish("Bread_(Clone)")));
        Run("wait 0.1");
        // 8 is Juice's drinkMoney; the unmatched bread pays nothing.
        Assert.Equal(8, DCG_LevelController.controller.coinCount);
    }

    [Fact]
    public void LevelInfo_GrowsPerLevelWithWaitClampedAndMenuWindows()
    {
        Load();
        DCG_LevelController level = DCG_LevelController.controller;
        var seen = new System.Collections.Generic.Dictionary<int, int[]>();
        // Each pass records the current level's table, then steps to the next, so levels 1 to 16
        // are seen and the loop ends on 17.
        for (int n = 1; n <= 16; n++)
        {
            DCG_LevelController.LevelInfo info = level.currentLevelInfo;
            seen[level.currentLevel] = new[] { info.targetCoinCount, (int)info.levelTime, (int)info.customerWaitTime,
                info.orderFoodIndexMin, info.orderFoodIndexMax, info.orderDrinkIndexMin, info.orderDrinkIndexMax };
            level.ToNextLevelData();
        }
        // Per level the target grows by 10 and the time by 5, as in 20 + 10·2 = 40 at level 3. The
        // wait drops by 1 from 29 until it stops at 15 at level 15.
        Assert.Equal(new[] { 20, 35, 29, 0, 1, 0, 1 }, seen[1]);
        Assert.Equal(new[] { 40, 45, 27, 0, 3, 0, 1 }, seen[3]);
        Assert.Equal(new[] { 50, 50, 26, 0, 4, 0, 2 }, seen[4]);
        Assert.Equal(new[] { 160, 105, 15, 0, 4, 0, 2 }, seen[15]);
        Assert.Equal(new[] { 170, 110, 15, 0, 4, 0, 2 }, seen[16]);
        Assert.Equal(17, level.currentLevel);
        // The customer controller takes the clamped wait as well.
        Assert.Equal(15f, DCG_CustomerController.controller.customerWaitTime);

        level.AddCoin(7);
        // A restart keeps the level, clears the coins and resets the countdown to level 17's time,
        // 35 + 5·16 = 115.
        level.ToRestartLevelData();
        Assert.Equal(0, level.coinCount);
        Assert.Equal(17, level.currentLevel);
        Assert.Equal(115f, level.countDownTime);
    }

    [Fact]
    public void DataManager_SpendsOnlyWhatIsBankedAndKeepsUnlocksAndTheExplainFlag()
    {
        Load(("KEY_COIN_COUNT", 20));
        DCG_DataManager data = DCG_DataManager.instance;
        // An overdraw is refused and leaves the balance as it was.
        Assert.False(data.ReduceCoin(21));
        Assert.Equal(20, data.coinCount);
        Assert.True(data.ReduceCoin(20));
        Assert.Equal(0, PlayerPrefs.GetInt("KEY_COIN_COUNT", -1));

        Assert.False(data.IsUnlock("KEY_LOCK_1"));
        // Only a stored value other than 0 counts as unlocked; a missing key is locked too.
        PlayerPrefs.SetInt("KEY_LOCK_1", 0);
        Assert.False(data.IsUnlock("KEY_LOCK_1"));
        data.SaveUnlock("KEY_LOCK_1");
        Assert.True(data.IsUnlock("KEY_LOCK_1"));
        Assert.False(data.IsUnlock("KEY_LOCK_2"));

        // With no flag saved, the explanation is shown.
        Assert.True(data.IsShowExplain());
        data.SaveHideExplain();
        Assert.False(data.IsShowExplain());
    }

    [Fact]
    public void StateChange_NamesStatesByTimeShowsDoneAndPausesWhileHeld()
    {
        // The grill's fifth child is the sausage dragged in; its first child is the done marker.
        Play(0, 5);
        Run("drag SausageBox Grill", "wait 2.8");
        Transform sausage = Find("Grill").transform.GetChild(4);
        var cooking = sausage.GetComponent<DCG_StateChange>();
        Assert.Equal("RawSausage", sausage.name);
        Assert.False(sausage.GetChild(0).gameObject.activeSelf);
        Run("wait 0.3");
        Assert.Equal("Sausage", sausage.name);
        Assert.True(sausage.GetChild(0).gameObject.activeSelf);

        // Held, it stops cooking and hides the marker; let go over nothing, it glides back and goes on.
        Engine.SetMouse(sausage.position, true);
        Commands.Wait(0.1f);
        float held = cooking.GetCookedProgress();
        Assert.InRange(held, 0.5f, 0.55f);
        Assert.False(sausage.GetChild(0).gameObject.activeSelf);
        Commands.Wait(3);
        Assert.Equal(held, cooking.GetCookedProgress());
        // Releasing over an empty point sends it back to the grill, where cooking resumes from the
        // frozen progress.
        Engine.SetMouse(new Vector3(-3, 3), false);
        Commands.Wait(4);
        Assert.Equal("BurntSausage", sausage.name);
        Run("wait 3");
        // Progress keeps rising after the burnt state and is not capped at 1.
        Assert.True(cooking.GetCookedProgress() > 1.1f);
    }

    [Fact]
    public void Coin_ShowsTheSpriteForTheAmount()
    {
        Load();
        var coin = Object.Instantiate(DCG_CustomerController.controller.coinPrefab).GetComponent<DCG_Coin>();
        string sprite(int amount)
        {
            // One coin is reused, so each call replaces the sprite. The cut-offs are at most 10
            // for small and at most 20 for middle, with anything above 20 big.
            coin.CreateCoin(amount);
            return coin.GetComponent<SpriteRenderer>().sprite.name;
        }
        Assert.Equal(new[] { "coin_small", "coin_small", "coin_middle", "coin_middle", "coin_big", "coin_big", "coin_big" },
                     new[] { 1, 10, 11, 20, 21, 30, 100 }.Select(sprite));
    }

    [Fact]
    public void CustomerController_FillsTheLowestFreeSpotAndWaitsWhileTheRowIsFull()
    {
        Play(0, 5);
        // By now spots 0 to 2 are all taken, and the extra 4 seconds show the count holding at 197
        // while the row stays full.
        Run("wait 12.2");
        GameObject middle = Customer(1);
        Assert.True(Enumerable.Range(0, 3).All(i => Customer(i) != null));
        Run("wait 4");
        Assert.Equal(197, DCG_CustomerController.controller.surplusCustomerCount);

        Customer(0).GetComponent<DCG_Customer>().CheckDrink("Water");
        Run("wait 5.5");
        // The drop to 196 means one more customer was spawned after spot 0 was freed. That
        // customer takes spot 0, and spot 1 keeps its customer.
        Assert.Equal(196, DCG_CustomerController.controller.surplusCustomerCount);
        Assert.NotNull(Customer(0));
        Assert.Same(middle, Customer(1));
    }

    [Fact]
    public void Menus_LoadFromTheShippedXml()
    {
        Load();
        DCG_FoodDrinkController menus = DCG_FoodDrinkController.controller;
        Assert.Equal(4, menus.GetFoodMenuCount());
        Assert.Equal(new[] { "Dough", "Cheese", "Tomato" }, menus.GetFoodMenuData(2).foods);
        Assert.Equal(new[] { 10, 12, 20, 25 }, Enumerable.Range(0, 4).Select(i => menus.GetFoodMenuData(i).foodMoney));
        // Repeats in a menu are kept, and CheckFood counts them piece by piece.
        Assert.Equal(new[] { "Fish", "GrilledFish", "GrilledFish" }, menus.GetFoodMenuData(3).foods);
        Assert.Equal(2, menus.GetDrinkCount());
        Assert.Equal(("Juice", 8, 1), (menus.GetDrinkData(1).drink, menus.GetDrinkData(1).drinkMoney, menus.GetDrinkData(1).drinkId));
    }
}
