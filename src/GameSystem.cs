/*
 * Runs the main scene: startup loads saved progress from GameInfo, seeds defaults on a first run,
 * builds the hero and pushes every stored counter into the LevelUI panels. Each frame, once
 * HeroSystem exists, it ticks the basket, gates the inventory and buttons, refills energy and
 * checks for a win. Evolution, devolution and rebirth all go through updateHero. save mirrors load
 * key by key and runs on pause, on quit and before a mini game, while resuming from a pause grants
 * basket food for the time away.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameSystem : MonoBehaviour {
    private static GameSystem ins;
    public Sprite[] myObjects;
    private static Dictionary<string, Sprite> sprites;
    public static GameObject heroPrefab;
    public static GameObject foodPrefab;
    public static Hero hero;
	
    private LevelUI ui;
    
    private bool isBasketStart = false;

    /// <summary>
    /// 10 * 60 * 1000 is 600,000, ten minutes in milliseconds; checkRepairEnergy restores one
    /// energy for each full interval that has elapsed.
    /// </summary>
    private int ENERGY_REPAIR_TIME = 10 * 60 * 1000;
    /// <summary>
    /// The inventory stays usable only while fewer than this many food items lie on the field.
    /// </summary>
    public static int FOOD_LIMIT = 9;

    /// <summary>
    /// In evolve, an unopened item at this stage or above opens EvoStarWindow instead of evolving.
    /// </summary>
    private int STAR_EVOLUTION_STAGE = 4;

    /// <summary>
    /// 86,400, the number of seconds in a day, used as both delays of the reminder scheduled on
    /// pause.
    /// </summary>
    private int NOTIFICATION_DELAY = 24 * 60 * 60;

    public static GameSystem getIns() {
        return ins;
    }

	/// <summary>
	/// ins is set first so getIns works for the calls below. Sprites are indexed before Hero.create
	/// and load, since updateHero looks up the hero sprite by name, and GameInfo.loadAll must come
	/// before every get.
	/// </summary>
	private void Awake() {
        ins = this;
        processAssets();
        
        AUtils.processBack();
        GameInfo.loadAll();
        string models = (string)GameInfo.get(GameInfo.TYPE.HEROES_MODELS);
        // An empty stored hero string counts as a first run, which turns music and sound on and
        // sets 6 energy and 10 of each inventory food.
        if(models.Equals(string.Empty)) {
            AUtils.print("first init");
            GameInfo.set(GameInfo.TYPE.MUSIC, true);
            GameInfo.set(GameInfo.TYPE.SOUND, true);
            GameInfo.set(GameInfo.TYPE.ENERGY, 6);

            GameInfo.set(GameInfo.TYPE.INVENTORY_MEAT_CNT, 10);
            GameInfo.set(GameInfo.TYPE.INVENTORY_LEAF_CNT, 10);
            GameInfo.set(GameInfo.TYPE.INVENTORY_SHIT_CNT, 10);
        }
        
        Sounds.reinit();
        HeroSystem.getIns().init(models);
		// The UI is initialised before load writes into its bars, and Food.clearAll runs before
		// load restores the saved food positions.
		ui = GameObject.Find("LevelUI").GetComponent<LevelUI>().init();
        Food.clearAll();

        heroPrefab = GameObject.Find("heroPrefab");
        foodPrefab = GameObject.Find("foodPrefab");
        hero = Hero.create(heroPrefab);

        // checkRewards runs after load, so its rewards are added on top of the restored counts.
        load();
        checkRewards();
        ui.hideBlack();
        // startMiniGame is passed as a string, so renaming that method means changing this string
        // too.
        ui.setMiniGameCallback(gameObject, "startMiniGame");
    }

	/// <summary>
	/// The devolve button hides while the current item is the first one, and the mini games button
	/// shows only with at least one energy.
	/// </summary>
	private void Update () {
        if(HeroSystem.isExist()) {

            ui.Basket.updateTimer(Time.deltaTime);
            checkFoodLimit();
            checkRepairEnergy();

            ui.DevoBtn.SetActive(!HeroSystem.getIns().isCurItemFirst());
            ui.MiniGamesBtn.SetActive(EarnBar.getIns().getEnergyCnt() > 0);
            checkWinner();
        }
    }

    /// <summary>
    /// Every persisted counter read here is written back in save, so a new key needs both places.
    /// </summary>
    public void load() {
        AUtils.print("load: energy: " + (int)GameInfo.get(GameInfo.TYPE.ENERGY));
        updateHero(HeroSystem.getIns().getCurrentItem());
        
        this.ui.EarnBar.updateData(
            (int)GameInfo.get(GameInfo.TYPE.STARS), 
            (int)GameInfo.get(GameInfo.TYPE.GEMS),
            (int)GameInfo.get(GameInfo.TYPE.ENERGY));

        HeroBar heroBar = this.ui.HeroBar;
        Dictionary<Food.FOOD_TYPE, int> dict = new Dictionary<Food.FOOD_TYPE, int> { 
            { Food.FOOD_TYPE.MEAT, (int)GameInfo.get(GameInfo.TYPE.HERO_BAR_MEAT_CNT) }, 
            { Food.FOOD_TYPE.LEAF, (int)GameInfo.get(GameInfo.TYPE.HERO_BAR_LEAF_CNT) }, 
            { Food.FOOD_TYPE.SHIT, (int)GameInfo.get(GameInfo.TYPE.HERO_BAR_SHIT_CNT) } };
        heroBar.updateData(dict);

        Basket basket = this.ui.Basket;
        dict = new Dictionary<Food.FOOD_TYPE, int> { 
            { Food.FOOD_TYPE.MEAT, (int)GameInfo.get(GameInfo.TYPE.BASKET_MEAT_CNT) }, 
            { Food.FOOD_TYPE.LEAF, (int)GameInfo.get(GameInfo.TYPE.BASKET_LEAF_CNT) }, 
            { Food.FOOD_TYPE.SHIT, (int)GameInfo.get(GameInfo.TYPE.BASKET_SHIT_CNT) } };
        basket.updateData(dict);

        Inventory inventory = this.ui.Inventory;
        Dictionary<Food.FOOD_TYPE, int> counts = new Dictionary<Food.FOOD_TYPE, int> {
		{ Food.FOOD_TYPE.MEAT, (int)GameInfo.get(GameInfo.TYPE.INVENTORY_MEAT_CNT) },
		{ Food.FOOD_TYPE.LEAF, (int)GameInfo.get(GameInfo.TYPE.INVENTORY_LEAF_CNT) },
		{ Food.FOOD_TYPE.SHIT, (int)GameInfo.get(GameInfo.TYPE.INVENTORY_SHIT_CNT) }
	        };
        Dictionary<Food.FOOD_TYPE, int> upgradeLevels = new Dictionary<Food.FOOD_TYPE, int> {
            { Food.FOOD_TYPE.MEAT, (int)GameInfo.get(GameInfo.TYPE.INVENTORY_MEAT_UPGRADE_LEVEL) },
            { Food.FOOD_TYPE.LEAF, (int)GameInfo.get(GameInfo.TYPE.INVENTORY_LEAF_UPGRADE_LEVEL) },
            { Food.FOOD_TYPE.SHIT, (int)GameInfo.get(GameInfo.TYPE.INVENTORY_SHIT_UPGRADE_LEVEL) }
        };
        inventory.updateData(counts, upgradeLevels);

        Food.loadFromString((string)GameInfo.get(GameInfo.TYPE.FOOD_POSITIONS));
    }

    /// <summary>
    /// LAST_GAME_TIME is stamped so checkBasketAfterOffline can measure time away. Nothing is
    /// written while HeroSystem does not exist.
    /// </summary>
    public void save() {
        AUtils.print("save: energy: " + this.ui.EarnBar.getEnergyCnt());
        if (!HeroSystem.isExist()) {
			return;
		}
        GameInfo.set(GameInfo.TYPE.HEROES_MODELS, HeroSystem.getIns().saveToString ());
        GameInfo.set(GameInfo.TYPE.STARS, this.ui.EarnBar.getStarCnt());
        GameInfo.set(GameInfo.TYPE.GEMS, this.ui.EarnBar.getGemCnt());
        GameInfo.set(GameInfo.TYPE.ENERGY, this.ui.EarnBar.getEnergyCnt());

        GameInfo.set(GameInfo.TYPE.HERO_BAR_MEAT_CNT, this.ui.HeroBar.getMeatCnt());
        GameInfo.set(GameInfo.TYPE.HERO_BAR_LEAF_CNT, this.ui.HeroBar.getLeafCnt());
        GameInfo.set(GameInfo.TYPE.HERO_BAR_SHIT_CNT, this.ui.HeroBar.getShitCnt());

        GameInfo.set(GameInfo.TYPE.BASKET_MEAT_CNT, this.ui.Basket.getMeatCnt());
        GameInfo.set(GameInfo.TYPE.BASKET_LEAF_CNT, this.ui.Basket.getLeafCnt());
        GameInfo.set(GameInfo.TYPE.BASKET_SHIT_CNT, this.ui.Basket.getShitCnt());

        GameInfo.set(GameInfo.TYPE.INVENTORY_MEAT_CNT, this.ui.Inventory.getMeatCnt());
        GameInfo.set(GameInfo.TYPE.INVENTORY_LEAF_CNT, this.ui.Inventory.getLeafCnt());
        GameInfo.set(GameInfo.TYPE.INVENTORY_SHIT_CNT, this.ui.Inventory.getShitCnt());

        GameInfo.set(GameInfo.TYPE.INVENTORY_MEAT_UPGRADE_LEVEL, this.ui.Inventory.getUpgradeLevel(Food.FOOD_TYPE.MEAT));
        GameInfo.set(GameInfo.TYPE.INVENTORY_LEAF_UPGRADE_LEVEL, this.ui.Inventory.getUpgradeLevel(Food.FOOD_TYPE.LEAF));
        GameInfo.set(GameInfo.TYPE.INVENTORY_SHIT_UPGRADE_LEVEL, this.ui.Inventory.getUpgradeLevel(Food.FOOD_TYPE.SHIT));

        GameInfo.set(GameInfo.TYPE.FOOD_POSITIONS, Food.saveToString());

        GameInfo.set(GameInfo.TYPE.LAST_GAME_TIME, AUtils.millis());

        GameInfo.saveAll();
    }

    /// <summary>
    /// A null item changes nothing. setCurrentItem runs before getPossibleNextItems so the
    /// evolution bar lists the successors of the new item.
    /// </summary>
    public void updateHero(HeroItem itemInfo) {
        if(itemInfo != null) {
            HeroBar.getIns().setNewHeroInfo(itemInfo);
            HeroSystem.getIns().setCurrentItem(itemInfo);
            EvolutionBar.getIns().setNewPossibleItems(HeroSystem.getIns().getPossibleNextItems());
            hero.changeWithName(itemInfo.getHeroSpriteName());
        }
    }

    /// <summary>
    /// Hero calls this when its evolution animation ends, and HeroSystem picks the next item from
    /// the food collected in HeroBar. An unopened stage 4 item opens EvoStarWindow, while a stage 3
    /// item or an open stage 5 one goes straight to cleanEvolve.
    /// </summary>
    public void evolve() {
        HeroItem next = HeroSystem.getIns().getNextItem(HeroBar.getIns().getCollectedFood());
        if(next.getEvolutionStage() >= this.STAR_EVOLUTION_STAGE) {
            if(!next.isOpen()) {
                this.ui.EvoStarWindow.show(next);
            } else {
                cleanEvolve(next);
            }
        } else {
            cleanEvolve(next);
        }

    }

    /// <summary>
    /// isOpen is read before updateHero, and an unopened item pays 5 gems. The branch check runs
    /// after updateHero, so it tests the new item and pays 1 star.
    /// </summary>
    public void cleanEvolve(HeroItem item) {
        AUtils.print("cleanEvolve");

            if(!item.isOpen()) {
                Dictionary<RewardType, int> rewards = new Dictionary<RewardType, int>  { 
                    { RewardType.GEM, 5 }
                };
                this.ui.RewardWindow.show("NEW EVO! GRATZ!",rewards);
                EarnBar.getIns().addGemCnt(5);
            }
            updateHero(item);

            if(HeroSystem.getIns().isCurrentLastHeroInBranch()) {
                Dictionary<RewardType, int> rewards = new Dictionary<RewardType, int>  { 
                    { RewardType.STAR, 1 } 
                };
                ui.RewardWindow.show("BRANCH COMPLETE",rewards);
                EarnBar.getIns().addStarCnt(1);
            }
            Sounds.getIns().playSound(Sounds.TYPE.EVOLVE);

            AnalyticSystem.logEvent("evolve: " + item.getName());
    }

    /// <summary>
    /// The current name is logged before updateHero replaces it; rebirth keeps the same order.
    /// </summary>
    public void devolve() {
        AnalyticSystem.logEvent("devolve: " + HeroSystem.getIns().getCurrentItem().getName());
        updateHero(HeroSystem.getIns().getDevoItem());
        Sounds.getIns().playSound(Sounds.TYPE.EVOLVE);
    }

    public void rebirth() {
        AnalyticSystem.logEvent("rebirth: " + HeroSystem.getIns().getCurrentItem().getName());
        updateHero(HeroSystem.getIns().getRebirthItem());
        Sounds.getIns().playSound(Sounds.TYPE.EVOLVE);
    }

    /// <summary>
    /// One energy is spent and saved before MiniGameSystem.load, so the stored state already holds
    /// the lower count. Zero energy does nothing.
    /// </summary>
    public void startMiniGame() {
        if(EarnBar.getIns().getEnergyCnt() > 0) {

            AnalyticSystem.logEvent("startMiniGame");

            EarnBar.getIns().addEnergyCnt(-1);
            save();
            MiniGameSystem.load();
        }
    }

    private void processAssets() {
        sprites = new Dictionary<string, Sprite>();
        foreach (Sprite s in myObjects) {
            sprites[s.name] = s;
        }
    }

    public static Sprite getSprite(string name) {
        return sprites[name];
    }

    public void checkFoodLimit() {
        this.ui.Inventory.setState(Food.getFoodItems().Count < GameSystem.FOOD_LIMIT);
    }

    /// <summary>
    /// Whole intervals since the last refill become energy: 25 minutes is 1,500,000, which divided
    /// by 600,000 gives 2. The stored time is then reset to now.
    /// </summary>
    public void checkRepairEnergy() {
        long lastRepairEnergyTime = (long)GameInfo.get(GameInfo.TYPE.LAST_REPAIR_ENERGY_TIME);
        long sinceRepairEnergyTime = AUtils.timeSinceMillis(lastRepairEnergyTime);
        if(sinceRepairEnergyTime >= this.ENERGY_REPAIR_TIME) {
            int cnt = (int)(sinceRepairEnergyTime / this.ENERGY_REPAIR_TIME);
            if(cnt < 0) {
                cnt = 0;
            }
            GameInfo.set(GameInfo.TYPE.LAST_REPAIR_ENERGY_TIME, AUtils.millis());
            this.ui.EarnBar.addEnergyCnt(cnt);
        }
    }

    /// <summary>
    /// Uses the LAST_GAME_TIME stamped by save. The milliseconds are divided by 1000 as integers,
    /// so partial seconds drop: 95,500 becomes 95, and with a PER_FOOD_TIME of 30 that gives 3
    /// food.
    /// </summary>
    public void checkBasketAfterOffline()
    {
        float maxTime = this.ui.Basket.PER_FOOD_TIME;
        long diffMilli = AUtils.timeSinceMillis((long)GameInfo.get(GameInfo.TYPE.LAST_GAME_TIME));
        float sinceTime = diffMilli / 1000;
        int foodCnt = (int)(sinceTime / maxTime);
        this.ui.Basket.generateFood(foodCnt);
        AUtils.print("maxTime: " + maxTime + " sinceTime: " + sinceTime + " foodCnt: " + foodCnt);
    }

    public void checkWinner() {
        if(HeroSystem.getIns().isWinner()) {
            AnalyticSystem.logEvent("winner");
            this.ui.WinnerWindow.show();
        }
    }

    public void restart() {
        HeroSystem.clear();
        GameInfo.clearAll();
        SceneManager.LoadScene("scene0");
    }

    /// <summary>
    /// Gems and stars go to EarnBar and each food to Inventory. The rewards are then cleared so a
    /// later call does not grant them again. All five reward keys are read, and a missing one
    /// throws.
    /// </summary>
    public void checkRewards() {
        if(!HeroSystem.getIns().rewardIsEmpty()) {
            Dictionary<RewardType, int> rewards = HeroSystem.getIns().getCollectedRewards();
            this.ui.EarnBar.addGemCnt(rewards[RewardType.GEM]);
            this.ui.EarnBar.addStarCnt(rewards[RewardType.STAR]);
            this.ui.Inventory.addFood(Food.FOOD_TYPE.MEAT, rewards[RewardType.MEAT], true);
            this.ui.Inventory.addFood(Food.FOOD_TYPE.LEAF, rewards[RewardType.LEAF], true);
            this.ui.Inventory.addFood(Food.FOOD_TYPE.SHIT, rewards[RewardType.SHIT], true);
            this.ui.RewardWindow.show(rewards);
            HeroSystem.getIns().clearCollectedRewards();
        }
    }

    public void OnApplicationFocus(bool focusStatus)
    {
    }
    /// <summary>
    /// Pausing saves and schedules the reminder. Resuming grants basket food for the paused time,
    /// but only once HeroSystem exists.
    /// </summary>
    public void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("Application pause: " + pauseStatus);
        if(pauseStatus)
        {
            this.save();
            LocalNotification.SendRepeatingNotification(1, NOTIFICATION_DELAY, NOTIFICATION_DELAY, "Evo World", "I am very hungry! :(", new Color32(0xff, 0x44, 0x44, 255), true, true, true, "");
        }
        else if(HeroSystem.isExist())
        {
            this.checkBasketAfterOffline();
        }
    }

    public void OnApplicationQuit()
    {
        this.save();
    }
}
