/*
 * Checks game rules by calling game objects directly instead of tapping: the recipe table, energy
 * repair, basket and inventory limits, the pet's choice of food, and eating. Private
 * Hero.checkForFood is reached through reflection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

public class RuleTests {
    /// <summary>
    /// Sets the current form, then asks HeroSystem for the form that these meat, leaf and shit
    /// counts lead to. Only cnt is filled on each bar item.
    /// </summary>
    private static string nextForm(string current, int meat, int leaf, int shit) {
        Game.setForm(current);
        Dictionary<Food.FOOD_TYPE, HeroBar.HeroBarItem> eaten = new Dictionary<Food.FOOD_TYPE, HeroBar.HeroBarItem> {
            { Food.FOOD_TYPE.MEAT, new HeroBar.HeroBarItem { cnt = meat } },
            { Food.FOOD_TYPE.LEAF, new HeroBar.HeroBarItem { cnt = leaf } },
            { Food.FOOD_TYPE.SHIT, new HeroBar.HeroBarItem { cnt = shit } }
        };
        return HeroSystem.getIns().getNextItem(eaten).getName();
    }

    /// <summary>
    /// For example, 3/3/3 from hero0 gives hero1, but one leaf fewer gives hero3, and a full 9/9/9
    /// from hero10 wraps back to hero0.
    /// </summary>
    [Theory]
    [InlineData("hero0", 3, 3, 3, "hero1")]
    [InlineData("hero0", 3, 2, 3, "hero3")]
    [InlineData("hero0", 5, 2, 0, "hero2")]
    [InlineData("hero0", 2, 2, 0, "hero3")]
    [InlineData("hero0", 4, 2, 1, "hero3")]
    [InlineData("hero6", 1, 0, 0, "hero10")]
    [InlineData("hero10", 9, 9, 9, "hero0")]
    public void recipesPickTheNextForm(string current, int meat, int leaf, int shit, string next) {
        Game.start();
        Assert.Equal(next, nextForm(current, meat, leaf, shit));
    }

    [Fact]
    public void energyComesBackOnlyForWholeIntervalsAndNotPastSix() {
        Game.start();
        EarnBar.getIns().addEnergyCnt(-6);
        // Nine minutes is less than one ten-minute interval, so no energy returns.
        GameInfo.set(GameInfo.TYPE.LAST_REPAIR_ENERGY_TIME, AUtils.millis() - 9 * 60 * 1000);
        Game.run("wait 0.1");
        Assert.Equal("0", Game.text("energyLbl"));

        // Seventy minutes is seven intervals, but energy stops at six, and the repair time is
        // reset to within a minute of now.
        GameInfo.set(GameInfo.TYPE.LAST_REPAIR_ENERGY_TIME, AUtils.millis() - 70 * 60 * 1000);
        Game.run("wait 0.1");
        Assert.Equal("6", Game.text("energyLbl"));
        Assert.True(AUtils.timeSinceMillis((long)GameInfo.get(GameInfo.TYPE.LAST_REPAIR_ENERGY_TIME)) < 60 * 1000);
    }

    [Fact]
    public void theBasketTakesAllOrNothingAndTheInventoryOnlyWhatFits() {
        Game.start();
        // 1 + 13 brings the basket to 14. Two leaves would make 16, over 15, so nothing is added
        // and the label stays at 14/15.
        Assert.False(Basket.getIns().addFood(Food.FOOD_TYPE.MEAT, 13));
        Assert.False(Basket.getIns().addFood(Food.FOOD_TYPE.LEAF, 2));
        Assert.Equal("14/15", Game.text("basketLimitLbl"));
        Assert.True(Basket.getIns().addFood(Food.FOOD_TYPE.LEAF, 1));
        // The basket is already at its limit, so generating three more foods leaves it at 15/15.
        Basket.getIns().generateFood(3);
        Assert.Equal("15/15", Game.text("basketLimitLbl"));

        int meat = Basket.getIns().getMeatCnt();
        // Inventory meat becomes 10 + 85 = 95, so emptying the basket moves only 5 meat. All of
        // the leaves fit, so the basket keeps meat minus 5.
        Inventory.getIns().addFood(Food.FOOD_TYPE.MEAT, 85, false);
        Game.run("tap basketImg");
        Assert.Equal("100/100", Game.text("item0Lbl"));
        Assert.Equal((meat - 5).ToString(), Game.text("basketMeatLbl"));
        Assert.Equal("0", Game.text("basketLeafLbl"));
        Assert.Equal(meat - 5 + "/15", Game.text("basketLimitLbl"));
    }

    [Fact]
    public void thePetPicksAnyFoodOnTheFieldTheNewestToo() {
        Game.start();
        Game.run("tap item0", "tap item1", "wait 0.6");
        MethodInfo checkForFood = typeof(Hero).GetMethod("checkForFood", BindingFlags.Instance | BindingFlags.NonPublic);
        HashSet<Food> picked = new HashSet<Food>();
        // Sixty calls should pick each of the two foods on the field, including the one dropped
        // last.
        for (int i = 0; i < 60; i++) {
            picked.Add((Food)checkForFood.Invoke(GameSystem.hero, null));
        }
        Assert.Equal(Food.getFoodItems().ToHashSet(), picked);
    }

    [Fact]
    public void aFoodIsEatenInThreeBites() {
        Game.start();
        Game.run("tap item2", "wait 0.6");
        Food food = Food.getFoodItems().Single();
        // Only the third bite returns true and removes the food, and the eaten food still reports
        // its type.
        Assert.False(food.eat());
        Assert.False(food.eat());
        Assert.True(food.eat());
        Assert.Empty(Food.getFoodItems());
        Assert.Equal(Food.FOOD_TYPE.SHIT, food.getType());
    }
}
