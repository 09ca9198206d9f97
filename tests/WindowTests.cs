/*
 * Opens the farm's windows for star evolution, devolution, the catalogue, form detail, food
 * upgrades, the star exchange, the store and the options, and checks each price and its effect.
 * When the player cannot pay, the button's back flashes red, which flashesRed detects as a green
 * channel below 0.5, and nothing changes. Store purchases depend on AppStore.answerPaid, which
 * Game.again resets to unpaid.
 */
using System;
using UnityEngine;
using Xunit;

public class WindowTests {
    [Fact]
    public void aClosedFormFromStageFourEvolvesForThreeStarsAndTooFewFlashRed() {
        Game.start();
        Game.setForm("hero6");
        // The bar of hero6 is given 80 meat so that one more meat fills it, and the star window
        // opens in its place.
        HeroBar.getIns().addFood(Food.FOOD_TYPE.MEAT, 80);
        Game.run("tap item0", "wait 8");
        Assert.True(Game.isOn("pEvoStarHolder"));

        // With no stars the tap only flashes red, and the form stays hero6.
        Game.run("tap evoStarEvolutionHolder", "wait 0.2");
        Assert.True(Game.flashesRed("evoStarBack"));
        Assert.Equal("hero6", Game.currentForm());

        // With three stars the evolution reaches hero10, and afterwards the labels show 1 star and
        // 5 gems.
        EarnBar.getIns().addStarCnt(3);
        Game.run("tap evoStarEvolutionHolder", "wait 0.5");
        Assert.Equal("hero10", Game.currentForm());
        Assert.False(Game.isOn("pEvoStarHolder"));
        Assert.Equal("BRANCH COMPLETE", Game.text("rewardTitle"));
        Assert.Equal("1", Game.text("starLbl"));
        Assert.Equal("5", Game.text("gemLbl"));
    }

    [Fact]
    public void theStarWindowsRebirthGivesAStarAndGoesBackToTheFirstForm() {
        Game.start();
        Game.setForm("hero6");
        // evolve is called directly to open the star window, and rebirth returns to hero0 without
        // opening hero10.
        GameSystem.getIns().evolve();
        Game.run("wait 0.5", "tap evoStarRebirthHolder", "wait 0.5");
        Assert.Equal("hero0", Game.currentForm());
        Assert.False(HeroSystem.getIns().getItem("hero10").isOpen());
        Assert.Equal("1", Game.text("starLbl"));
    }

    [Fact]
    public void devolutionCostsTwoGemsAStageAndRebirthFourAndTooFewFlashRed() {
        Game.start();
        // At hero0 the devo button is off, and even a direct call does not show the window.
        Assert.Equal("tap: devoBtn is off", Game.run("tap devoBtn"));
        LevelUI.getIns().showDevoWindow();
        Assert.False(Game.isOn("pDevoHolder"));

        Game.setForm("hero4");
        Game.run("wait 0.1", "tap devoBtn", "wait 0.5");
        // From hero4 the window asks 4 gems. With none the tap flashes red, and with 8 gems the
        // devolution to hero1 leaves 4.
        Assert.Equal("4", Game.text("devoGemLbl"));
        Game.run("tap devolutionHolder", "wait 0.2");
        Assert.True(Game.flashesRed("devoBack"));
        Assert.Equal("hero4", Game.currentForm());

        EarnBar.getIns().addGemCnt(8);
        Game.run("tap devolutionHolder", "wait 0.5");
        Assert.Equal("hero1", Game.currentForm());
        Assert.Equal("4", Game.text("gemLbl"));
        Assert.False(Game.isOn("pDevoHolder"));

        // Rebirth from hero1 then costs the remaining 4 gems.
        Game.run("tap devoBtn", "wait 0.5", "tap rebirthHolder", "wait 0.5");
        Assert.Equal("hero0", Game.currentForm());
        Assert.Equal("0", Game.text("gemLbl"));
    }

    [Fact]
    public void theCatalogueShowsTheOpenFormsAndOpensTheirDetail() {
        Game.start();
        Game.run("tap pediaBtn", "wait 0.2");
        // An open form shows its icon scaled above 1, and a closed form shows "nothing" at scale 1
        // and opens no detail.
        Assert.Equal("hero0Icon", Game.find("heroItem0").GetComponent<UISprite>().spriteName);
        Assert.Equal("nothing", Game.find("heroItem1").GetComponent<UISprite>().spriteName);
        Assert.True(Game.find("heroItem0").transform.localScale.x > 1);
        Assert.Equal(1, Game.find("heroItem1").transform.localScale.x);

        Game.run("tap heroItem1", "wait 0.5");
        Assert.False(Game.isOn("pDetailHolder"));

        Game.run("tap heroItem0", "wait 0.5");
        Assert.True(Game.isOn("pDetailHolder"));
        Assert.False(Game.isOn("pPediaHolder"));
        Assert.Equal("Tari", Game.text("detailHeroName"));
        Game.run("tap detailCloseBtnImg", "wait 0.5");
        Assert.True(Game.isOn("pPediaHolder"));
        Assert.False(Game.isOn("pDetailHolder"));
    }

    [Fact]
    public void theCurrentFormsDetailShowsItsStatsAndSharesIt() {
        Game.start();
        // Game.log captures standard error, where the share buttons write their lines.
        string log = Game.log("tap heroBarIcon", "wait 0.5", "tap detailHeroShareBtn", "tap detailHeroShareVkBtn");
        Assert.Equal("Tari", Game.text("detailHeroName"));
        Assert.Equal("Best in the world all the monster. Relatives usually peas.", Game.text("detailHeroDesc"));
        Assert.Equal("1", Game.text("elLbl0"));
        Assert.Equal("4", Game.text("hpValue"));
        Assert.Contains("facebook: share Tari (hero0)", log);
        Assert.Contains("vk: share Tari (hero0)", log);

        // Detail opened from the hero bar closes without bringing back the catalogue.
        Game.run("tap detailCloseBtnImg", "wait 0.5");
        Assert.False(Game.isOn("pDetailHolder"));
        Assert.False(Game.isOn("pPediaHolder"));
    }

    [Fact]
    public void tenGemsAddTenSlotsToAFoodAndTooFewFlashRed() {
        Game.start();
        // With no gems the upgrade flashes red and the cap stays 100. Ten gems raise it to 110,
        // and the next step shows 120.
        Game.run("tap item0UpgradeBtn", "wait 0.5", "tap meatUpgradeHolder/buttonHolder", "wait 0.2");
        Assert.True(Game.flashesRed("meatUpgradeHolder/buttonHolder/back"));
        Assert.Equal("10/100", Game.text("item0Lbl"));

        EarnBar.getIns().addGemCnt(10);
        Game.run("tap meatUpgradeHolder/buttonHolder");
        Assert.Equal("10/110", Game.text("item0Lbl"));
        Assert.Equal("110", Game.text("meatStartHolder/lbl"));
        Assert.Equal("120", Game.text("meatNextHolder/lbl"));
        Assert.Equal("0", Game.text("gemLbl"));
    }

    [Fact]
    public void gemsBuyStarsInThreePacks() {
        Game.start();
        EarnBar.getIns().addGemCnt(100);
        // The first two packs spend all 100 gems for 11 stars, so the third pack flashes red.
        Game.run("tap earnBarStarBtn", "wait 0.5", "tap change1Holder/buttonHolder", "tap change10Holder/buttonHolder");
        Assert.Equal("0", Game.text("gemLbl"));
        Assert.Equal("11", Game.text("starLbl"));

        Game.run("tap change25Holder/buttonHolder", "wait 0.2");
        Assert.True(Game.flashesRed("change25Holder/buttonHolder/back"));
        Assert.Equal("11", Game.text("starLbl"));
    }

    [Fact]
    public void storePurchasesGrantNothingUnpaidAndTheirGoodsWhenPaid() {
        string[] buyAll = { "tap buyGems125Holder/btn", "tap buyGems250Holder/btn", "tap buyUpgradeBasketSpeedHolder/btn", "tap buyUpgradeBasketInventoryHolder/btn" };
        Game.start();
        Game.run("tap earnBarGemBtn", "wait 0.5");
        // While the store answers unpaid, none of the four purchases changes gems, the basket or
        // the saved flags.
        Game.run(buyAll);
        Assert.Equal("0", Game.text("gemLbl"));
        Assert.Equal("1/15", Game.text("basketLimitLbl"));
        Assert.False((bool)GameInfo.get(GameInfo.TYPE.IS_BASKET_SPEED_UPGRADE_PURCHASED));

        AppStore.answerPaid(true);
        Game.run(buyAll);
        // Paid purchases give 125 + 250 = 375 gems and raise the basket's limit from 15 to 70. The
        // speed upgrade adds a food after 15.1 s instead of 30.
        Assert.Equal("375", Game.text("gemLbl"));
        Assert.Equal("1/70", Game.text("basketLimitLbl"));
        Game.run("wait 15.1");
        Assert.Equal("2/70", Game.text("basketLimitLbl"));
        Assert.True((bool)GameInfo.get(GameInfo.TYPE.IS_BASKET_INVENTORY_UPGRADE_PURCHASED));
    }

    [Fact]
    public void optionsSwitchMusicAndSoundAndKeepThemInTheSave() {
        Game.start();
        Game.run("tap settingsBtn", "wait 0.5");
        Assert.False(Game.isOn("optionsRestartBtn"));
        string log = Game.log("tap optionsMusicCheckbox", "tap optionsSoundCheckbox", "tap optionsFacebookBtn", "tap optionsRateBtn");
        Assert.Equal("OFF", Game.text("optionsMusicCheckbox/CheckLabel"));
        Assert.Equal("OFF", Game.text("optionsSoundCheckbox/CheckLabel"));
        Assert.True(Game.find("music").GetComponent<AudioSource>().mute);
        Assert.Equal(0, Game.find("eat").GetComponent<AudioSource>().volume);
        Assert.Contains("facebook: login", log);
        Assert.Contains("store: open the game's page", log);
        Game.run("quit");

        // DEVELOPMENT_BUILD shows the restart option only on this start. It is cleared in finally,
        // so later tests start without it.
        Environment.SetEnvironmentVariable("DEVELOPMENT_BUILD", "1");
        try {
            Game.again();
            Game.run("tap settingsBtn", "wait 0.5");
            Assert.True(Game.isOn("optionsRestartBtn"));
        } finally {
            Environment.SetEnvironmentVariable("DEVELOPMENT_BUILD", null);
        }
        // The music and sound settings set before quit are restored from the save.
        Assert.False(Game.find("optionsMusicCheckbox").GetComponent<UICheckbox>().isChecked);
        Assert.Equal("OFF", Game.text("optionsSoundCheckbox/CheckLabel"));
    }
}
