/*
 * Keeps the hero evolution tree as a lazily created singleton. The constructor fills a fixed table
 * of hero models, and init turns them into HeroItem objects, either fresh or with progress
 * restored from a JSON save, then sets the current hero. Each model names its parent in prevName,
 * so the root is the item with an empty prevName and a hero's children are the items that name it.
 * getNextItem picks the child whose meat, leaf and shit recipe matches the collected counts. init
 * must run before any method that reads items or curItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroSystem {
    /// <summary>
    /// Built once by init in the same order as initModels, and null until then, which is how init
    /// tells a first call from a repeat.
    /// </summary>
    private List<HeroItem> items;
    /// <summary>
    /// The hero currently played; set through setCurrentItem, which also opens it.
    /// </summary>
    private HeroItem curItem;
    /// <summary>
    /// Cache for first(), filled on its first successful lookup and kept for the life of this
    /// instance.
    /// </summary>
    private HeroItem firstItem;
    /// <summary>
    /// Running reward totals with one entry per seeded RewardType, zeroed by clearCollectedRewards.
    /// </summary>
    private Dictionary<RewardType, int> collectedRewards;
    private List<string> descriptions;
    /// <summary>
    /// Static hero table; init overwrites description on each entry and, when loading from a save,
    /// also isOpenVar, totalValue and winValue by index.
    /// </summary>
    private List<PediaItemInfoModel> initModels;

    private static HeroSystem ins = null;
    /// <summary>
    /// Creates the instance on first call; clear() drops it, so the next getIns builds a new one
    /// with items null, and init then rebuilds everything.
    /// </summary>
    public static HeroSystem getIns() {
        if(ins == null)
            ins = new HeroSystem();

        return ins;

    }

    /// <summary>
    /// Checks for an instance without creating one, unlike getIns.
    /// </summary>
    public static bool isExist() {
        return (ins != null);
    }

    public static void clear() {
        ins = null;
    }

    private HeroSystem() {

        // Seeding every key lets addCollectedReward use += without a missing-key check; all five
        // start at 0.
        this.collectedRewards = new Dictionary<RewardType, int>() {
            {RewardType.MEAT, 0 },
            {RewardType.LEAF, 0 },
            {RewardType.SHIT, 0 },
            {RewardType.STAR, 0 },
            {RewardType.GEM, 0 }
        };

        // This list is matched to initModels by index and is applied by init, on a first load
        // and on a load from a save. It needs at least as many entries as initModels.
        descriptions = new List<string>(){
            "Best in the world all the monster. Relatives usually peas.",
            "He tried to become a caterpillar. And I turned the pod.",
            "Blue color allows it to blend in with the sky. But he can not fly :(",
            "His handle is lifted up. What is it, nobody knows.",
            "Do not hit him on the head. Or eye. Just do not hit it.",
            "The dinosaurs died out long ago. And he is alive and eats very well.",
            "He considers himself a scorpion. Do not bite and always smiling.",
            "Usual turtle. Plain Tortoise experiencing normal emotion.",
            "Even if you have a blue, always smiling.",
            "You may want to say a few words about it. It is green, the horn on its forehead. That's all.",
            "Golden Bear is very nice and good, and beautiful.",
            "Winter came and did this.",
            "He has a very kind and sympathetic character. But only see the horns.",
            "Let brown color does not deceive you.",
            "A new species of turtle. She would not hurt to lose a few kilograms.",
            "It was born. And crawled. Octopus is also wrong.",
            "This cool beaver. Or angry. He has not yet decided."
        };

        // Heroes form a tree through prevName: hero0 is the only root (empty prevName) and the
        // only one open at the start, e.g. hero0 leads to hero1, hero2 and hero3, and hero14 leads
        // to hero15 and hero16. Recipe fields meatValue, leafValue and shitValue take 0, 1 or 2,
        // and mixValue 1 marks a child chosen when no recipe matches (see getNextItem). The "desc"
        // placeholder is replaced by init.
        initModels = new List<PediaItemInfoModel>(){
            new PediaItemInfoModel(name:"hero0",
                prevName: String.Empty,
                foodMaxCnt:9,
                hideType: false,
                meatValue: 1,   leafValue: 1,   shitValue: 1,   mixValue: 0,
                isOpenVar: true,
                realName: "Tari",
                description: "desc",
                stonePowerValue: 1, scissorsPowerValue: 1, paperPowerValue: 1,
                hpValue: 4, winValue: 0, totalValue: 0, evolutionStage:0),

            new PediaItemInfoModel(name:"hero1",
                prevName: "hero0",
                foodMaxCnt:18,
                hideType: false,
                meatValue: 1,   leafValue: 1,   shitValue: 1,   mixValue: 0,
                isOpenVar: false,
                realName: "Wageto",
                description: "desc",
                stonePowerValue: 1, scissorsPowerValue: 1, paperPowerValue: 1,
                hpValue: 5, winValue: 0, totalValue: 0, evolutionStage: 1),

            new PediaItemInfoModel(name:"hero2",
                prevName: "hero0",
                foodMaxCnt:18,
                hideType: false,
                meatValue: 2,   leafValue: 1,   shitValue: 0,   mixValue: 0,
                isOpenVar: false,
                realName: "Zany",
                description: "desc",
                stonePowerValue: 1, scissorsPowerValue: 1, paperPowerValue: 1,
                hpValue: 5, winValue: 0, totalValue: 0, evolutionStage: 1),

            new PediaItemInfoModel(name:"hero3",
                prevName: "hero0",
                foodMaxCnt:18,
                hideType: false,
                meatValue: 0,   leafValue: 0,   shitValue: 0,   mixValue: 1,
                isOpenVar: false,
                realName: "Nagato",
                description: "desc",
                stonePowerValue: 1, scissorsPowerValue: 1, paperPowerValue: 1,
                hpValue: 5, winValue: 0, totalValue: 0, evolutionStage: 1),

            new PediaItemInfoModel(name:"hero4",
                prevName: "hero1",
                foodMaxCnt:27,
                hideType: false,
                meatValue: 0,   leafValue: 0,   shitValue: 0,   mixValue: 1,
                isOpenVar: false,
                realName: "Rupoko",
                description: "desc",
                stonePowerValue: 1, scissorsPowerValue: 2, paperPowerValue: 1,
                hpValue: 6, winValue: 0, totalValue: 0, evolutionStage: 2),

            new PediaItemInfoModel(name:"hero5",
                prevName: "hero3",
                foodMaxCnt:27,
                hideType: false,
                meatValue: 0,   leafValue: 0,   shitValue: 0,   mixValue: 1,
                isOpenVar: false,
                realName: "Chikusa",
                description: "desc",
                stonePowerValue: 2, scissorsPowerValue: 1, paperPowerValue: 1,
                hpValue: 6, winValue: 0, totalValue: 0, evolutionStage: 2),

            new PediaItemInfoModel(name:"hero6",
                prevName: "hero4",
                foodMaxCnt:81,
                hideType: false,
                meatValue: 2,   leafValue: 1,   shitValue: 0,   mixValue: 0,
                isOpenVar: false,
                realName: "Rasu",
                description: "desc",
                stonePowerValue: 2, scissorsPowerValue: 2, paperPowerValue: 1,
                hpValue: 7, winValue: 0, totalValue: 0, evolutionStage: 3),

            new PediaItemInfoModel(name:"hero7",
                prevName: "hero4",
                foodMaxCnt:81,
                hideType: false,
                meatValue: 0,   leafValue: 0,   shitValue: 0,   mixValue: 1,
                isOpenVar: false,
                realName: "Fala",
                description: "desc",
                stonePowerValue: 1, scissorsPowerValue: 2, paperPowerValue:2,
                hpValue: 7, winValue: 0, totalValue: 0, evolutionStage: 3),

            new PediaItemInfoModel(name:"hero8",
                prevName: "hero2",
                foodMaxCnt:81,
                hideType: false,
                meatValue: 0,   leafValue: 0,   shitValue: 0,   mixValue: 1,
                isOpenVar: false,
                realName: "Kado",
                description: "desc",
                stonePowerValue: 2, scissorsPowerValue: 1, paperPowerValue: 2,
                hpValue: 7, winValue: 0, totalValue: 0, evolutionStage: 3),

            new PediaItemInfoModel(name:"hero9",
                prevName: "hero5",
                foodMaxCnt:81,
                hideType: false,
                meatValue: 1,   leafValue: 1,   shitValue: 0,   mixValue: 0,
                isOpenVar: false,
                realName: "Midoru",
                description: "desc",
                stonePowerValue: 2, scissorsPowerValue: 2, paperPowerValue: 1,
                hpValue: 7, winValue: 0, totalValue: 0, evolutionStage: 3),

            new PediaItemInfoModel(name:"hero10",
                prevName: "hero6",
                foodMaxCnt:243,
                hideType: false,
                meatValue: 0,   leafValue: 0,   shitValue: 0,   mixValue: 1,
                isOpenVar: false,
                realName: "Manata",
                description: "desc",
                stonePowerValue: 3, scissorsPowerValue: 1, paperPowerValue: 1,
                hpValue: 8, winValue: 0, totalValue: 0, evolutionStage: 4),

            new PediaItemInfoModel(name:"hero11",
                prevName: "hero7",
                foodMaxCnt:243,
                hideType: false,
                meatValue: 0,   leafValue: 0,   shitValue: 0,   mixValue: 1,
                isOpenVar: false,
                realName: "Ramo",
                description: "desc",
                stonePowerValue: 2, scissorsPowerValue: 3, paperPowerValue: 2,
                hpValue: 4, winValue: 0, totalValue: 0, evolutionStage: 4),

            new PediaItemInfoModel(name:"hero12",
                prevName: "hero5",
                foodMaxCnt:243,
                hideType: false,
                meatValue: 0,   leafValue: 0,   shitValue: 0,   mixValue: 1,
                isOpenVar: false,
                realName: "Suni",
                description: "desc",
                stonePowerValue: 2, scissorsPowerValue: 2, paperPowerValue: 2,
                hpValue: 6, winValue: 0, totalValue: 0, evolutionStage: 4),

            new PediaItemInfoModel(name:"hero13",
                prevName: "hero9",
                foodMaxCnt:243,
                hideType: false,
                meatValue: 0,   leafValue: 0,   shitValue: 0,   mixValue: 1,
                isOpenVar: false,
                realName: "Salata",
                description: "desc",
                stonePowerValue: 1, scissorsPowerValue: 3, paperPowerValue: 2,
                hpValue: 7, winValue: 0, totalValue: 0, evolutionStage: 4),

            new PediaItemInfoModel(name:"hero14",
                prevName: "hero8",
                foodMaxCnt:729,
                hideType: false,
                meatValue: 0,   leafValue: 0,   shitValue: 0,   mixValue: 1,
                isOpenVar: false,
                realName: "Zata",
                description: "desc",
                stonePowerValue: 3, scissorsPowerValue: 2, paperPowerValue: 2,
                hpValue: 9, winValue: 0, totalValue: 0, evolutionStage: 5),

            new PediaItemInfoModel(name:"hero15",
                prevName: "hero14",
                foodMaxCnt:2187,
                hideType: false,
                meatValue: 1,   leafValue: 1,   shitValue: 1,   mixValue: 0,
                isOpenVar: false,
                realName: "Rudo",
                description: "desc",
                stonePowerValue: 3, scissorsPowerValue: 2, paperPowerValue: 3,
                hpValue: 10, winValue: 0, totalValue: 0, evolutionStage: 6),

            new PediaItemInfoModel(name:"hero16",
                prevName: "hero14",
                foodMaxCnt:2187,
                hideType: false,
                meatValue: 0,   leafValue: 0,   shitValue: 0,   mixValue: 1,
                isOpenVar: false,
                realName: "Moto",
                description: "desc",
                stonePowerValue: 2, scissorsPowerValue: 3, paperPowerValue: 2,
                hpValue: 10, winValue: 0, totalValue: 0, evolutionStage: 6)
        };
    }

    /// <summary>
    /// Returns the root hero, which is the first item in list order whose prevName is empty, or
    /// null if none has one; a found root is cached in firstItem.
    /// </summary>
    public HeroItem first() {
        if (this.firstItem != null)
            return this.firstItem;

        foreach (HeroItem item in this.items) {
            if (item.model.prevName.Equals(string.Empty)) {
                this.firstItem = item;
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// The string is the JSON from saveToString, or empty for a new game. Because items is built
    /// only once, later calls skip loading and only set the current hero again, which opens it
    /// again.
    /// </summary>
    public void init(string heroSystemStructString) {
        AUtils.print("HeroSystem init" );

        //items chto by po 2 raza ne perezagruzat
        if (items == null) {

            if (heroSystemStructString == string.Empty) {
                AUtils.print("FIRST LOAD");

                this.items = new List<HeroItem>();
                for (int i = 0; i < initModels.Count; i++) {
                    // On a first load, open flags come straight from the table, so hero0 is the
                    // only hero open besides the current one.
                    this.initModels[i].description = descriptions[i];
                    this.items.Add(new HeroItem(this.initModels[i]));
                }

                this.curItem = this.first();

            }
            else {

                AUtils.print("LOAD FROM SAVE");

                // Saved models are read by position, not by name: heroesModels[i] must describe
                // initModels[i] and have at least as many entries, which is how saveToString
                // writes them. Only open state and the two counters come from the save; recipes
                // and stats always come from the table.
                HeroSystemStruct heroSystemStruct = this.loadFromString(heroSystemStructString);

                this.items = new List<HeroItem>();
                for (int i = 0; i < initModels.Count; i++) {
                    this.initModels[i].isOpenVar = heroSystemStruct.heroesModels[i].isOpenVar;
                    this.initModels[i].description = descriptions[i];

                    this.initModels[i].totalValue = heroSystemStruct.heroesModels[i].totalValue;
                    this.initModels[i].winValue   = heroSystemStruct.heroesModels[i].winValue;

                    this.items.Add(new HeroItem(this.initModels[i]));

                }
                // The saved current hero is found by name among the rebuilt items.
                this.curItem = getItem(heroSystemStruct.curHeroName);

                
            }

        }

        // Runs on every init call, so the current hero gets setCurrentItem's open() call after
        // each init.
        setCurrentItem(this.curItem);

        AUtils.print("------------------------------");

    }

    public List<HeroItem> getItems() {
        return this.items;
    }

    /// <summary>
    /// Linear search by getName(); returns the first match or null.
    /// </summary>
    public HeroItem getItem(String name) {
        foreach (HeroItem i in this.items) {
            if(i.getName().Equals(name))
                return i;
        }
        return null;
    }

    /// <summary>
    /// Besides switching the current hero, unlocks it by calling open(), so any hero reached this
    /// way counts as opened.
    /// </summary>
    public void setCurrentItem(HeroItem item) {
        this.curItem = item;
        this.curItem.open();
    }

    public HeroItem getCurrentItem() {
        return this.curItem;
    }

    /// <summary>
    /// The dictionary must hold MEAT, LEAF and SHIT entries; a missing one throws
    /// KeyNotFoundException from the indexer.
    /// </summary>
    public HeroItem getNextItem(Dictionary<Food.FOOD_TYPE, HeroBar.HeroBarItem> collectedFood) {
        List<int> collectedHeroValues = new List<int>(){
            collectedFood[Food.FOOD_TYPE.MEAT].cnt,
            collectedFood[Food.FOOD_TYPE.LEAF].cnt,
            collectedFood[Food.FOOD_TYPE.SHIT].cnt
        };
        AUtils.print("-----------------------------------");
        AUtils.print("cnt meat: " + collectedFood[Food.FOOD_TYPE.MEAT].cnt + " leaf: "+ collectedFood[Food.FOOD_TYPE.LEAF].cnt+ " shit: "+ collectedFood[Food.FOOD_TYPE.SHIT].cnt);
        // Only children of the current hero are candidates, in items order; a hero with no
        // children leaves result null, so the root is returned.
        List<HeroItem> possibleNextHeroes = getPossibleNextItems();

        HeroItem result = null;

        // A later matching recipe overwrites result, while a mix child is taken only if nothing
        // was chosen before it. From hero0, with children hero1 (1,1,1), hero2 (2,1,0) and hero3
        // (mix): counts 3,3,3 pick hero1; counts 4,2,0 pick hero2; counts 2,0,0 fail both recipes
        // and pick hero3.
        foreach (HeroItem h in possibleNextHeroes) {
            if (h.model.mixValue != 1) {
                List<int> heroValues = new List<int>() {
                    h.model.meatValue,
                    h.model.leafValue,
                    h.model.shitValue
                };

                // A 0 in the recipe requires none of that food and a 1 or 2 requires some; every
                // food marked 1 must have the same count, and the loop stops at the first failed
                // check.
                bool isMatch = true;
                int singleCnt = -1;
                int doubleCnt = -1;
                int doubleIndex = -1;

                for (int i = 0; i < heroValues.Count && isMatch; i++) {

                    int heroValue = heroValues[i];
                    int collectValue = collectedHeroValues[i];

                    if (heroValue == 0 && collectValue > 0)
                        isMatch = false;

                    if (heroValue == 1 && collectValue <= 0)
                        isMatch = false;

                    if (heroValue == 2 && collectValue <= 0)
                        isMatch = false;

                    if (heroValue == 1 && collectValue > 0) {
                        if (singleCnt == -1)
                            singleCnt = collectValue;
                        else
                            isMatch = singleCnt == collectValue;
                    }

                    // Only the first food marked 2 is recorded; no recipe in the table has more
                    // than one.
                    if (heroValue == 2 && collectValue > 0) {
                        if (doubleIndex == -1) {
                            doubleIndex = i;
                            doubleCnt = collectValue;
                        }
                    }

                }

                // Integer division makes the ratio check loose: counts 5 and 2 give 5/2 = 2 and
                // pass, while 6 and 2 give 3 and fail.
                if (doubleIndex != -1) {
                    // A recipe with a 2 but no nonzero 1 entry leaves singleCnt at -1, so the
                    // ratio becomes negative and the recipe is rejected.
                    isMatch = isMatch && (doubleCnt / singleCnt) == 2;
                }

                if (isMatch) {
                    result = h;
                }
            }
            else {
                if (result == null) {
                    result = h;
                }

            }
        }

        // Reached when no child matched and there was no mix child, including when the current
        // hero has no children.
        if (result == null) {
            result = this.first();
        }

        AUtils.print("getNextItem EnD result: " + result.getName());

        return result;
    }

    /// <summary>
    /// Returns the current hero's parent by matching its prevName against item names; for the root,
    /// whose prevName is empty, no name matches and the result is null.
    /// </summary>
    public HeroItem getDevoItem() {

        HeroItem result = null;
        foreach (HeroItem item in this.items) {
            if (item.model.name.Equals(this.curItem.model.prevName)) {
                result = item;
                break;
            }
        }

        return result;
    }

    public HeroItem getRebirthItem() {
        return first();
    }

    /// <summary>
    /// Children of the current hero, meaning items whose prevName equals its name, in items order;
    /// that order decides which candidate getNextItem keeps.
    /// </summary>
    public List<HeroItem> getPossibleNextItems() {
        List<HeroItem> result = new List<HeroItem>();

        foreach (HeroItem item in items) {
            if (curItem.getName().Equals(item.getPrevName()))
                result.Add(item);
        }
        
        return result;
    }

    public bool isCurItemFirst() {
        return this.curItem.Equals(this.first());
    }

    /// <summary>
    /// Looks a hero up by the pedia icon's Name and returns null when no item has it.
    /// </summary>
    public HeroItem getHeroItemByPediaInfo(PediaItemInfo itemInfo) {
        foreach (HeroItem item in this.items) {
            if(item.getName().Equals(itemInfo.Name))
                return item;
        }

        return null;

    }

    public List<HeroItem> getOpenedItems() {
        List<HeroItem> result = new List<HeroItem>();
        foreach (HeroItem item in items) {
            if (item.isOpen()) result.Add(item);
        }

        return result;
    }

    /// <summary>
    /// Returns null when no hero is open; otherwise the index from AUtils.randInt(0, count) selects
    /// one of the opened heroes.
    /// </summary>
    public HeroItem getRandomOpenedItem() {
        List<HeroItem> arr = this.getOpenedItems();
        int count = arr.Count;
        int index = AUtils.randInt(0, count);

        if (count <= 0) return null;
        
        return arr[index];
    }

    /// <summary>
    /// The type must be one of the five keys seeded in the constructor; += reads the entry first,
    /// so an unseeded key throws KeyNotFoundException.
    /// </summary>
    public void addCollectedReward(RewardType type, int value) {
        this.collectedRewards[type] += value;
    }

    public Dictionary<RewardType, int> getCollectedRewards() {
        return this.collectedRewards;
    }

    public void clearCollectedRewards() {
        // The keys are copied first so the loop assigns through the indexer without enumerating
        // the dictionary it changes.
        List<RewardType> keys = new List<RewardType>(this.collectedRewards.Keys);
        foreach (RewardType type in keys) {
            this.collectedRewards[type] = 0;
        }
    }

    /// <summary>
    /// True only when every total is exactly 0; a negative total counts as not empty.
    /// </summary>
    public bool rewardIsEmpty() {
        foreach (int val in this.collectedRewards.Values) {
            if (val != 0)
                return false;

        }

        return true;
    }

    /// <summary>
    /// Writes the current hero's name and every item's model in items order, which is the order
    /// init reads back by index; JsonUtility.ToJson serializes the public fields of the struct and
    /// its models.
    /// </summary>
    public string saveToString() {
        HeroSystemStruct heroSystemStruct = new HeroSystemStruct();

        heroSystemStruct.curHeroName = this.curItem.getName();
        foreach (HeroItem item in items) {
            heroSystemStruct.heroesModels.Add(item.model);
        }

        return JsonUtility.ToJson(heroSystemStruct);
    }

    public HeroSystemStruct loadFromString(string what) {
        return JsonUtility.FromJson<HeroSystemStruct>(what);
    }

    /// <summary>
    /// True once every hero is open.
    /// </summary>
    public bool isWinner() {
        foreach (HeroItem item in items) {
            if (item.isOpen() == false)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Highest evolutionStage among opened heroes, or -1 when none is open.
    /// </summary>
    public int getMaxEvolutionStage() {
        int result = -1;

        foreach (HeroItem item in items) {
            if (item.getEvolutionStage() > result && item.isOpen())
                result = item.getEvolutionStage();
        }

        return result;
    }

    /// <summary>
    /// The requested stage is clamped to the range from 0 to the highest opened stage, then a
    /// random opened hero at that stage is returned. Asking for 5 when stages 0 to 3 are open gives
    /// a stage-3 hero, and asking for -2 gives stage 0.
    /// </summary>
    public HeroItem getHeroFromEvoStage(int evoStage) {
        List<HeroItem> fromEvoList = new List<HeroItem>();
        int resEvoStage = Mathf.Clamp(evoStage, 0, getMaxEvolutionStage());
        AUtils.print("resEvoStage: " + resEvoStage);
        foreach (HeroItem item in items) {
            if(item.getEvolutionStage() == resEvoStage && item.isOpen())
                fromEvoList.Add(item);
        }


        return fromEvoList[AUtils.randInt(0, fromEvoList.Count)];
    }

    /// <summary>
    /// True when no hero names the current one as its parent, e.g. hero10 or hero15 in the table.
    /// </summary>
    public bool isCurrentLastHeroInBranch() {

        foreach (HeroItem item in items) {
            if(item.getPrevName().Equals(curItem.getName()))
                return false;
        }

        return true;
    }

}
