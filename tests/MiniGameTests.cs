/*
 * Enters the card mini game from the farm through miniGamesBtn and checks its rules and what it
 * pays back to the farm. Most tests call checkResultForTypes directly with a chosen pair of cards,
 * so each round's outcome is fixed. The static flags MiniGameSystem.isEnd and canHandle give the
 * game's state between rounds. Rewards collected during a game are held by HeroSystem until the
 * farm pays them out.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static MiniGameSystem.CardType;

public class MiniGameTests {
    [Fact]
    public void aRoundOfCardsCostsOneEnergyAndTheFarmPaysWhatItCollected() {
        Game.start();
        Game.run("tap miniGamesBtn", "wait 2");
        Assert.Equal("Tari", Game.text("heroInfoName"));
        Assert.Equal("4/4", Game.text("enemyInfoHpValue"));
        // Taps the three action holders in turn. The cap of 100 rounds makes a game that never
        // ends fail on the next assertion instead of looping.
        for (int round = 0; round < 100 && !MiniGameSystem.isEnd; round++) {
            Game.run("tap actionHolder" + round % 3, "wait 2");
        }
        Assert.True(MiniGameSystem.isEnd);
        // The collected rewards are copied before the wait, because returning to the farm empties
        // them.
        Dictionary<RewardType, int> collected = new Dictionary<RewardType, int>(HeroSystem.getIns().getCollectedRewards());

        Game.run("wait 5");
        // One game costs one energy (six down to five), and the form's total-games value becomes
        // 1.
        Assert.Equal("5", Game.text("energyLbl"));
        Assert.Equal(1, HeroSystem.getIns().getCurrentItem().getTotalValue());
        Assert.Equal(collected[RewardType.GEM].ToString(), Game.text("gemLbl"));
        // Meat collected in the game lands on top of the starting 10 meat.
        Assert.Equal(10 + collected[RewardType.MEAT] + "/100", Game.text("item0Lbl"));
        bool anyCollected = collected.Values.Any(v => v > 0);
        // The reward window and its title appear only when at least one reward is above zero.
        Assert.Equal(anyCollected, Game.isOn("pRewardHolder"));
        Assert.Equal(anyCollected ? "CHALLENGE REWARD" : "", Game.text("rewardTitle"));
        Assert.True(HeroSystem.getIns().rewardIsEmpty());
    }

    [Fact]
    public void theLoadingScreenStaysUpAfterShowUntilHidden() {
        Game.start();
        Game.run("tap miniGamesBtn", "wait 2");
        MiniGameLoadingScreen loadingScreen = Game.find("loadingScreen").GetComponent<MiniGameLoadingScreen>();
        loadingScreen.show();
        Game.run("wait 1");
        Assert.True(Game.isOn("loadingScreen"));
        loadingScreen.hide();
        Game.run("wait 2");
        Assert.False(Game.isOn("loadingScreen"));
    }

    [Fact]
    public void stoneBeatsScissorsScissorsBeatPaperPaperBeatsStoneAndTheSameCardChangesNothing() {
        Game.start();
        Game.run("tap miniGamesBtn", "wait 2");
        MiniGameSystem game = MiniGameSystem.getIns();

        // The hero's card comes first. Stone over scissors takes the enemy from 4 to 3 hp and
        // collects one reward, and canHandle is true again for the next round.
        game.checkResultForTypes(STONE, SCISSORS);
        Assert.Equal("3/4", Game.text("enemyInfoHpValue"));
        Assert.Equal(1, HeroSystem.getIns().getCollectedRewards().Values.Sum());
        Assert.True(MiniGameSystem.canHandle);
        game.checkResultForTypes(SCISSORS, PAPER);
        game.checkResultForTypes(PAPER, STONE);
        Assert.Equal("1/4", Game.text("enemyInfoHpValue"));

        // With the pairs reversed, the enemy wins three rounds, which takes the hero from 4 hp to
        // 1.
        game.checkResultForTypes(SCISSORS, STONE);
        game.checkResultForTypes(PAPER, SCISSORS);
        game.checkResultForTypes(STONE, PAPER);
        Assert.Equal("1/4", Game.text("heroInfoHpValue"));

        // A tie changes neither hp, and the game goes on.
        game.checkResultForTypes(PAPER, PAPER);
        Assert.Equal("1/4", Game.text("heroInfoHpValue"));
        Assert.Equal("1/4", Game.text("enemyInfoHpValue"));
        Assert.False(MiniGameSystem.isEnd);
    }

    [Fact]
    public void theEnemyAtNoHpIsAWinWithAGemAndAStar() {
        Game.start();
        Game.run("tap miniGamesBtn", "wait 2");
        // Four wins take the enemy from 4 hp to 0, and the win pays one gem, one star and one win
        // on the current form.
        for (int i = 0; i < 4; i++) {
            MiniGameSystem.getIns().checkResultForTypes(STONE, SCISSORS);
        }
        Assert.True(MiniGameSystem.isEnd);
        Assert.Equal("0/4", Game.text("enemyInfoHpValue"));
        Assert.Equal("1", Game.text("gemLbl"));
        Assert.Equal("1", Game.text("starLbl"));
        Assert.Equal(1, HeroSystem.getIns().getCurrentItem().getWinValue());

        // After three seconds the farm is back, and the gem is kept.
        Game.run("wait 3");
        Assert.NotNull(GameSystem.getIns());
        Assert.Equal("1", Game.text("gemLbl"));
    }

    [Fact]
    public void theHeroAtNoHpLosesTheGame() {
        Game.start();
        Game.run("tap miniGamesBtn", "wait 2");
        // Four losses end the game with the hero at 0 hp. The game still counts as played, but it
        // adds no win and keeps no rewards.
        for (int i = 0; i < 4; i++) {
            MiniGameSystem.getIns().checkResultForTypes(SCISSORS, STONE);
        }
        Assert.True(MiniGameSystem.isEnd);
        Assert.Equal("0/4", Game.text("heroInfoHpValue"));
        Assert.Equal("Game Over :(", Game.text("loadingLbl"));
        Assert.Equal(0, HeroSystem.getIns().getCurrentItem().getWinValue());
        Assert.Equal(1, HeroSystem.getIns().getCurrentItem().getTotalValue());
        Assert.True(HeroSystem.getIns().rewardIsEmpty());
    }
}
