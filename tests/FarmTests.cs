/*
 * Drives the farm screen through the Game helper's text commands and checks labels, sprite
 * colours, positions and saved values against expected numbers. Each test opens with Game.start on
 * an empty save, so the starting values are ten of each food, six energy and a basket holding one
 * food. Waits move game time forward, so timers such as the basket's thirty seconds are crossed by
 * a single "wait". The last test saves through pause and the back key, then calls Game.again to
 * start on that save and compare the restored state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FarmTests {
    /// <summary>
    /// Sums all three inventory counts, so a grant can be checked without knowing which food type
    /// received it.
    /// </summary>
    private static int inventoryTotal() {
        return Inventory.getIns().getMeatCnt() + Inventory.getIns().getLeafCnt() + Inventory.getIns().getShitCnt();
    }

    [Fact]
    public void foodFromTheInventoryFliesToTheFieldUntilNineLieThere() {
        Game.start();
        // One tap on item0 spends one meat, so the label goes from the starting 10/100 to 9/100,
        // and the new food is still in flight.
        Game.run("tap item0");
        Food food = Food.getFoodItems().Single();
        Assert.Equal("9/100", Game.text("item0Lbl"));
        Assert.True(food.isMoving());
        Game.run("wait 1");
        Assert.False(food.isMoving());

        // These taps add four leaves and four shits to the first meat, which makes nine foods on
        // the field. The ninth food dims item0Back to a red channel of 0.5, and a further tap must
        // leave the meat label at 9/100 because nothing more is spent.
        Game.run("tap item1", "tap item1", "tap item1", "tap item1", "tap item2", "tap item2", "tap item2", "tap item2");
        Assert.Equal(9, Food.getFoodItems().Count);
        Assert.Equal(0.5f, Game.find("item0Back").GetComponent<UISprite>().color.r);
        Game.run("tap item0");
        Assert.Equal("9/100", Game.text("item0Lbl"));
    }

    [Fact]
    public void thePetWandersThenWalksToAFoodAndEatsIt() {
        Game.start();
        Vector3 start = GameSystem.hero.transform.localPosition;
        Game.run("wait 0.6");
        // After 0.6 s with no food on the field, the pet must have moved from its start position.
        Assert.NotEqual(start, GameSystem.hero.transform.localPosition);

        // Eight seconds give the pet time to walk to the leaf and eat it, so the field empties and
        // the hero bar counts 1 of the 9 that hero0 needs.
        Game.run("tap item1", "wait 8");
        Assert.Empty(Food.getFoodItems());
        Assert.Equal("1", Game.text("leafHolder/leafLbl"));
        Assert.Equal("1/9", Game.text("heroBarAllValueLbl"));
    }

    [Fact]
    public void aFullHeroBarEvolvesToTheFormItsRecipeNames() {
        Game.start();
        Assert.True(Game.isOn("evolutionBarItem2"));
        // Three rounds of taps drop 3 meat, 3 leaf and 3 shit, which is the recipe that RuleTests
        // maps from hero0 to hero1.
        for (int i = 0; i < 3; i++) {
            Game.run("tap item0", "tap item1", "tap item2");
        }
        // Sixty seconds let the pet eat all nine foods and fill the bar.
        Game.run("wait 60");

        Assert.Equal("hero1", Game.currentForm());
        Assert.Equal("hero1Icon", Game.find("heroBarIcon").GetComponent<UISprite>().spriteName);
        // After the evolution the bar restarts at 0, and the new target for hero1 is 18.
        Assert.Equal("0/18", Game.text("heroBarAllValueLbl"));
        Assert.Equal("NEW EVO! GRATZ!", Game.text("rewardTitle"));
        Assert.Equal("5", Game.text("gemLbl"));
        Assert.True(Game.isOn("evolutionBarItem0"));
        Assert.False(Game.isOn("evolutionBarItem1"));
        Assert.Equal("mix", Game.find("evolutionBarItem0/img0").GetComponent<UISprite>().spriteName);

        // Each tap on evolutionBarBtn slides the offset between x = 20 and x = -400, and the wait
        // of one second lets the slide finish. The final argument compares to two decimal places.
        Game.run("tap rewardOkBtn", "tap evolutionBarBtn", "wait 1");
        Assert.Equal(20, Game.find("evolutionBarOffset").transform.localPosition.x, 2);
        Game.run("tap evolutionBarBtn", "wait 1");
        Assert.Equal(-400, Game.find("evolutionBarOffset").transform.localPosition.x, 2);
    }

    [Fact]
    public void theBasketFillsEveryThirtySecondsAndEmptiesIntoTheInventory() {
        Game.start();
        Assert.Equal("1/15", Game.text("basketLimitLbl"));
        Game.run("wait 30.1");
        Assert.Equal("2/15", Game.text("basketLimitLbl"));
        Game.run("tap basketImg", "wait 1");
        Assert.Equal("0/15", Game.text("basketLimitLbl"));
        // The total of 32 is the starting 30 (ten of each food) plus the two foods emptied from
        // the basket.
        Assert.Equal(32, inventoryTotal());

        Game.run("pause");
        // While the game is paused, the last game time is moved back 95 s. On resume the offline
        // time counts three whole 30 s intervals (90 s), so the emptied basket shows 3/15.
        GameInfo.set(GameInfo.TYPE.LAST_GAME_TIME, AUtils.millis() - 95 * 1000);
        Game.run("resume");
        Assert.Equal("3/15", Game.text("basketLimitLbl"));
    }

    [Fact]
    public void energyComesBackEveryTenMinutesAndTheMiniGameButtonHidesAtNone() {
        Game.start();
        // Energy starts at six, so subtracting six leaves none and hides the mini-game button.
        EarnBar.getIns().addEnergyCnt(-6);
        Game.run("wait 0.1");
        Assert.Equal("0", Game.text("energyLbl"));
        Assert.False(Game.isOn("miniGamesBtn"));

        // Moving the repair time 25 minutes back gives two whole ten-minute intervals, so energy
        // becomes 2 and the button shows again.
        GameInfo.set(GameInfo.TYPE.LAST_REPAIR_ENERGY_TIME, AUtils.millis() - 25 * 60 * 1000);
        Game.run("wait 0.1");
        Assert.Equal("2", Game.text("energyLbl"));
        Assert.True(Game.isOn("miniGamesBtn"));
    }

    [Fact]
    public void theVideoBundleShowsAfterTenSecondsAndItsAdGivesTenOfAFood() {
        Game.start();
        // Game.run returns Player's non-empty messages, so this text means the tap was refused. An
        // empty result means the tap landed.
        Assert.Equal("tap: videoBundle is off screen", Game.run("tap videoBundle"));
        Game.run("wait 10.1");
        Assert.Equal("", Game.run("tap videoBundle"));
        Assert.Equal("VIDEO REWARD", Game.text("rewardTitle"));
        // 40 is the starting 30 plus the ten foods granted by the video reward.
        Assert.Equal(40, inventoryTotal());
        Assert.Equal("tap: videoBundle is off screen", Game.run("tap videoBundle"));
    }

    [Fact]
    public void withEveryFormOpenTheWinnerWindowShowsAndRestartBeginsANewGame() {
        Game.start();
        // With hero4 set and every hero item opened, the winner window must show within half a
        // second.
        Game.setForm("hero4");
        foreach (HeroItem item in HeroSystem.getIns().getItems()) {
            item.open();
        }
        Game.run("wait 0.5");
        Assert.True(Game.isOn("pWinnerHolder"));

        // The restart must produce fresh-game values: hero0 as the only open form, six energy and
        // 10/100 meat.
        Game.run("tap winnerRestartBtn", "wait 0.5");
        Assert.Equal("hero0", Game.currentForm());
        Assert.Single(HeroSystem.getIns().getOpenedItems());
        Assert.False(Game.isOn("pWinnerHolder"));
        Assert.Equal("6", Game.text("energyLbl"));
        Assert.Equal("10/100", Game.text("item0Lbl"));
    }

    [Fact]
    public void pauseAndTheBackKeySaveAndTheNextStartRestoresTheGame() {
        Game.start();
        // Builds state that must survive a restart: the form hero1, a win on hero0, 2 meat on the
        // bar, and a meat upgrade bought with the 10 gems (cap 100 to 110). It also drops one
        // shit, which leaves nine shit in the inventory.
        Game.setForm("hero1");
        HeroSystem.getIns().getItem("hero0").incWinCnt();
        HeroBar.getIns().addFood(Food.FOOD_TYPE.MEAT, 2);
        EarnBar.getIns().addGemCnt(10);
        Game.run("tap item0UpgradeBtn", "tap meatUpgradeHolder/buttonHolder", "tap shopCloseBtnImg", "tap item2", "wait 1");
        Vector3 foodAt = Food.getFoodItems()[0].transform.localPosition;

        Game.run("pause");
        // The second scheduled notification repeats every 86400 s, which is once a day.
        Assert.EndsWith(": I am very hungry! :( every 86400 s", LocalNotification.scheduled[1]);
        // Pause has already written the shit count of 9 to the prefs.
        Assert.Equal(9, PlayerPrefs.GetInt("INVENTORY_SHIT_CNT"));
        // The leaf is spent after resume, with no pause before the back key, so the restored 9/100
        // leaf shows that the back key saved as well.
        Game.run("resume", "tap item1", "back");
        Assert.True(Engine.quitting);

        Game.again();
        Assert.Equal("hero1", Game.currentForm());
        Assert.Equal(1, HeroSystem.getIns().getItem("hero0").getWinValue());
        // The 2 meat added to the bar are restored against hero1's target of 18.
        Assert.Equal("2/18", Game.text("heroBarAllValueLbl"));
        Assert.Equal("0", Game.text("gemLbl"));
        Assert.Equal("10/110", Game.text("item0Lbl"));
        Assert.Equal("9/100", Game.text("item1Lbl"));
        Assert.Equal("2/15", Game.text("basketLimitLbl"));
        // Both foods dropped before the save come back, and the first one at the same position.
        Assert.Equal(2, Food.getFoodItems().Count);
        Assert.Equal(foodAt, Food.getFoodItems()[0].transform.localPosition);
    }
}
