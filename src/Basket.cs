/*
 * Holds food gathered over time until the player moves it to the inventory. updateTimer runs a
 * countdown that drops one random food into the basket every PER_FOOD_TIME seconds, as long as the
 * shared total is under its cap. Tapping the basket image pushes each type into Inventory, which
 * may accept only part of it. Per-type counts and the running total change together, and each
 * change refreshes its label. Upgrades recorded in GameInfo shorten the interval and raise the
 * cap.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Basket : MonoBehaviour {
    public Dictionary<Food.FOOD_TYPE, BasketItem> items;

    public float PER_FOOD_TIME = 30.0f;

    private UILabel basketTimeLbl;
    private UILabel basketLimitLbl;

    private GameObject basketImg;

    private float timer;

    private int allValue;
    /// <summary>
    /// Cap on the summed count of all types; the inventory upgrade raises it to 70.
    /// </summary>
    private int allValueMax = 15;

    public class BasketItem {
        public UILabel lbl;
        public int cnt;
    }

    static Basket ins = null;
    public static Basket getIns() {
        return ins;
    }

    public static Basket create(GameObject basketAnchor) {
        // AddComponent attaches the script, then init wires up the scene objects and sets the
        // singleton.
        return basketAnchor.AddComponent (typeof(Basket)).GetComponent<Basket> ().init ();
    }

    public Basket init () {
        ins = this;

        items = new Dictionary<Food.FOOD_TYPE, BasketItem>();

        basketImg = GameObject.Find("basketImg");

        UIButtonMessage msg = basketImg.GetComponent<UIButtonMessage>();
        msg.target = gameObject;
        // The button calls addFoodClick on this object by name, so that method must keep its name.
        msg.functionName = "addFoodClick";
        
        basketTimeLbl = GameObject.Find("basketTimeLbl").GetComponent<UILabel>();
        basketLimitLbl = GameObject.Find("basketLimitLbl").GetComponent<UILabel>();

        var types = new List<Food.FOOD_TYPE>();
        types.Add(Food.FOOD_TYPE.MEAT);
        types.Add(Food.FOOD_TYPE.LEAF);
        types.Add(Food.FOOD_TYPE.SHIT);

        var labels = new List<string>();
        labels.Add("Meat");
        labels.Add("Leaf");
        labels.Add("Shit");

        for(int i=0; i<types.Count; i++) {
            Food.FOOD_TYPE type = types[i];
            string nextLabel = labels[i];

            BasketItem newItem = new BasketItem();
            // Labels are found by name, e.g. basketMeatLbl, so the scene object names must match
            // these strings.
            newItem.lbl = GameObject.Find("basket" + nextLabel + "Lbl").GetComponent<UILabel>();
            newItem.cnt = 0;

            items[type] = newItem;

            updateLbl(type);
        }

        checkPurchased();

        return this;
    }

    public void updateData(Dictionary<Food.FOOD_TYPE, int> initCnts) {
        foreach(KeyValuePair<Food.FOOD_TYPE, int> item in initCnts) {
            addFood(item.Key, item.Value);
            AUtils.print("basket upData: {" + item.Key + " : " + item.Value + " } ");
        }
    }

    public void addFoodClick() {
        Sounds.getIns().playSound(Sounds.TYPE.BUCKET);

        foreach(KeyValuePair<Food.FOOD_TYPE, BasketItem> item in items) {
            moveItemToInventory(item.Key);
        }
    }

    Food.FOOD_TYPE getRandomType() {

        var types = new List<Food.FOOD_TYPE>();
        types.Add(Food.FOOD_TYPE.MEAT);
        types.Add(Food.FOOD_TYPE.LEAF);
        types.Add(Food.FOOD_TYPE.SHIT);

        int index = AUtils.randInt(0, types.Count);
        return types[index];
    }

    void moveItemToInventory(Food.FOOD_TYPE type) {
        BasketItem foodItem = items[type];
        // Inventory returns how many it accepted, and only that many leave the basket. E.g. 8 meat
        // with 5 free: 5 move, 3 stay here and the total drops by 5.
        int added = Inventory.getIns().addFood(type, foodItem.cnt, true);

        foodItem.cnt -= added;
        addAllValue(-added);

        updateLbl(type);
    }

    void updateLbl(Food.FOOD_TYPE type) {
        BasketItem foodItem = items[type];
        foodItem.lbl.text = "" + foodItem.cnt;
    }

    public bool addFood(Food.FOOD_TYPE type, int cnt) {
        // All-or-nothing: if cnt would push the total past the cap, nothing is added, e.g. a total
        // of 14 of 15 plus 2 is refused. The return value reports fullness either way, not whether
        // the food was taken.
        if(allValue + cnt <= allValueMax) {
            BasketItem foodItem = items[type];
        
            foodItem.cnt += cnt;
            addAllValue(cnt);

            updateLbl(type);
        }

        return allValue >= allValueMax;
    }

    public void setAllValueMax(int max) {
        allValue = 0;
        allValueMax = max;
        basketLimitLbl.text = 0 + "/" + max;
    }

    void addAllValue(int cnt) {
        allValue += cnt;
        basketLimitLbl.text = allValue + "/" + allValueMax;
    }

    public void updateTimer(float dt) {    
        // timer starts at the float default of 0, so the first call generates food at once.
        timer -= dt;

        if(timer <= 0) {
            timer = PER_FOOD_TIME;
            generateFood();
        }

        updateTimerLbl();
    }

    public void generateFood(int cnt = 1) {
        for(int i=0; i<cnt; i++) {
            // Checked for each unit, so a batch stops adding once the cap is reached.
            if(allValue + 1 <= allValueMax) {
                addFood(getRandomType(), 1);
            }
        }
    }

    public void updateTimerLbl() {
        basketTimeLbl.text = "" + AUtils.floatToTimeString(timer);
    }

    public int getMeatCnt() {
        return items[Food.FOOD_TYPE.MEAT].cnt;
    }

    public int getLeafCnt() {
        return items[Food.FOOD_TYPE.LEAF].cnt;
    }

    public int getShitCnt() {
        return items[Food.FOOD_TYPE.SHIT].cnt;
    }

    public GameObject getBasketImg() {
        return basketImg;
    }

    public void checkPurchased () {
        // Runs from init so that upgrades already recorded apply: speed drops the interval from 30
        // to 15 seconds, and inventory raises the cap to 70.
        if((bool)GameInfo.get(GameInfo.TYPE.IS_BASKET_SPEED_UPGRADE_PURCHASED)) {
            PER_FOOD_TIME = 15.0f;
        }

        if((bool)GameInfo.get(GameInfo.TYPE.IS_BASKET_INVENTORY_UPGRADE_PURCHASED)) {
            allValueMax = 70;
        }
    }

    public void OnUpgradeSpeedPurchased() {
        GameInfo.set(GameInfo.TYPE.IS_BASKET_SPEED_UPGRADE_PURCHASED, true);
        PER_FOOD_TIME = 15.0f;
        // The countdown restarts at the new interval instead of running out the old one.
        timer = PER_FOOD_TIME;
    }

    public void OnUpgradeInventoryPurchased() {
        GameInfo.set(GameInfo.TYPE.IS_BASKET_INVENTORY_UPGRADE_PURCHASED, true);
        allValueMax = 70;
        // The limit label is rewritten directly because addAllValue is not called here.
        basketLimitLbl.text = allValue + "/" + allValueMax;
    }
}
