/*
 * Holds the player's stored meat, leaf and shit, each in a slot with a count and a capacity of
 * cntMax plus ten per upgrade level. Food arrives through addFood, from the basket, rewards or
 * saved data, and only up to the free space; the number accepted is returned so the sender keeps
 * the rest. Tapping a slot spends one unit to spawn a Food in the field that flies out from the
 * slot. setState greys out and disables the slot buttons, and the plus buttons open the shop.
 */
using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour {
    public Dictionary<Food.FOOD_TYPE, InventoryItem> items;    

    public class InventoryItem {
        public GameObject itemRef;
        public UIButtonMessage msg;
        public UISprite back;
        public UILabel lbl;

        public int cnt;
        public int cntMax;
        public int upgradeLevel;

        /// <summary>
        /// E.g. base 100 at upgrade level 2 gives 120.
        /// </summary>
        public int getCntMax()  { return cntMax + upgradeLevel * 10; }
    }

    static Inventory ins = null;

    public static Inventory getIns() {
        return ins;
    }
    
    public static Inventory create(GameObject inventoryBar)
    {
        return inventoryBar.AddComponent(typeof(Inventory)).GetComponent<Inventory>().init();
    }
    
    public Inventory init()
    {
        ins = this;

        items = new Dictionary<Food.FOOD_TYPE, InventoryItem>();

        var types = new List<Food.FOOD_TYPE>();
        types.Add(Food.FOOD_TYPE.MEAT);
        types.Add(Food.FOOD_TYPE.LEAF);
        types.Add(Food.FOOD_TYPE.SHIT);

        for(int i=0; i<types.Count; i++) {
            Food.FOOD_TYPE type = types[i];

            InventoryItem newItem = new InventoryItem();
            // Slots pair with types by index: item0 is meat, item1 leaf and item2 shit, matching
            // item0Click through item2Click.
            newItem.itemRef = GameObject.Find("item" + i);
            newItem.back = newItem.itemRef.transform.FindChild("item" +i + "Back").GetComponent<UISprite>();
            newItem.lbl = newItem.itemRef.transform.FindChild("item" + i + "Lbl").GetComponent<UILabel>();
            
            UIButtonMessage msg = newItem.itemRef.GetComponent<UIButtonMessage>();
            msg.target = gameObject;
            msg.functionName = "item" + i + "Click";
            newItem.msg = msg;
            
            newItem.upgradeLevel = 0;
            newItem.cnt = 0;
            newItem.cntMax = 100;

            items[type] = newItem;
            updateLbl(type);

            UIButtonMessage plusMsg = GameObject.Find("item" + i + "UpgradeBtn").GetComponent<UIButtonMessage>();
            plusMsg.target = gameObject;
            plusMsg.functionName = "plusCallback";
        }
        
        return this;
    }

    public void updateData(Dictionary<Food.FOOD_TYPE, int> initCnts, Dictionary<Food.FOOD_TYPE, int> upgradeLevels) {
        foreach(KeyValuePair<Food.FOOD_TYPE, int> item in initCnts) {
            // The level is set before adding so that free space uses the stored capacity;
            // upgradeLevels must hold a key for every type in initCnts.
            items[item.Key].upgradeLevel = upgradeLevels[item.Key];
            addFood(item.Key, item.Value, false);
        }
    }

    public void item0Click() {
        createItem(Food.FOOD_TYPE.MEAT);
    }
    public void item1Click() {
        createItem(Food.FOOD_TYPE.LEAF);
    }
    public void item2Click() {
        createItem(Food.FOOD_TYPE.SHIT);
    }

    void createItem(Food.FOOD_TYPE type) {
        Sounds.getIns().playSound(Sounds.TYPE.BUTTON);
        if(hasFood(type)) {
            // The food is created at a random field spot, then placed on the slot and sent back
            // toward that spot by moveTo, with z kept at 1.
            Food food = Food.create(GameSystem.foodPrefab, type, AUtils.randomPosInField());
            InventoryItem invItem = items[type];

            Vector3 localPosition = new Vector3(food.transform.localPosition.x, food.transform.localPosition.y, 1);
            Vector3 worldPosition = invItem.itemRef.transform.position;
            food.transform.position = worldPosition;
            food.moveTo(localPosition, 0.5f);

            removeFood(type, 1);
            updateLbl(type);
        }
    }

    void updateLbl(Food.FOOD_TYPE type) {
        InventoryItem item = items[type];
        item.lbl.text = item.cnt + "/" + item.getCntMax();
    }

    bool hasFood (Food.FOOD_TYPE type) {
        InventoryItem item = items[type];
        return item.cnt > 0;
    }

    public int addFood (Food.FOOD_TYPE type, int cnt, bool withAnimation = true) {
        InventoryItem item = items[type];
        // Clipped to free space: 30 offered to a 100-cap slot holding 90 adds 10. The label and
        // the fly animation happen only when something is added.
        int free = item.getCntMax() - item.cnt;
        int forAdd = cnt;

        if(cnt > free) {
            forAdd = free;
        }

        AUtils.print("forAdd: " + forAdd + " free: " + free + " cnt: " + cnt);

        if(forAdd > 0) {
            item.cnt += forAdd;
            updateLbl(type);
            if(withAnimation) {
                LevelUI.getIns().animateFoodToInventory(type);
            }
        }

        return forAdd;
    }

    /// <summary>
    /// Reward overload: any type other than MEAT or LEAF goes to shit, and there is no fly
    /// animation.
    /// </summary>
    public int addFood (RewardType type, int cnt) {
        switch(type) {
            case RewardType.MEAT:    return addFood(Food.FOOD_TYPE.MEAT, cnt, false);
            case RewardType.LEAF:    return addFood(Food.FOOD_TYPE.LEAF, cnt, false);
            default:                 return addFood(Food.FOOD_TYPE.SHIT, cnt, false);
        }
    }

    public void removeFood (Food.FOOD_TYPE type, int cnt) {
        InventoryItem item = items[type];

        // Removal is all-or-nothing: asking for more than is stored changes nothing.
        if(item.cnt - cnt >= 0) {
            item.cnt -= cnt;
            updateLbl(type);
        }
    }

    public void setState (bool state) {
        // The disabled state tints the backs mid-grey and turns off the tap handlers.
        Color color = state ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1);

        foreach(InventoryItem ii in items.Values) {
            ii.back.color = color;
            ii.msg.enabled = state;
        }
    }

    public InventoryItem getInventoryItemByType (Food.FOOD_TYPE type) {
        return items[type];
    }

    /// <summary>
    /// Capacity grows by ten per call; the label is refreshed, and the result is always true.
    /// </summary>
    public bool incUpgradeLevel (Food.FOOD_TYPE type) {
        InventoryItem item = items[type];

        item.upgradeLevel++;
        updateLbl(type);

        return true;
    }

    public int getUpgradeLevel(Food.FOOD_TYPE type) {
        return items[type].upgradeLevel;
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

    public int getCntMax(Food.FOOD_TYPE type) {
        return items[type].getCntMax();
    }

    /// <summary>
    /// All three plus buttons share this handler, so each opens the same shop window.
    /// </summary>
    public void plusCallback () {
        LevelUI.getIns().ShopWindow.show();
    }
}
