/*
 * Tracks food fed toward the current hero's next stage: per-type counts for meat, leaf and shit,
 * plus a running total measured against the hero's food maximum. addFood raises one type's count
 * and the total, refreshes its label and the total label, and tweens the fill slider; it reports
 * when the total reaches the maximum. setNewHeroInfo zeroes everything and takes the new maximum
 * from the hero. Tapping the hero icon opens the detail window for HeroSystem's current item.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HeroBar : MonoBehaviour {
    public Dictionary<Food.FOOD_TYPE, HeroBarItem> items;

    public class HeroBarItem {
        public GameObject itemRef;
        public UILabel lbl;
        public UISprite sprite;
        public int cnt;
    }

    UILabel heroBarAllValueLbl;

    int allValueMax;
    int allValue;

    UISprite heroBarSlider;
    UISprite heroBarIcon;

    static HeroBar ins = null;

    public static HeroBar getIns() {
        return ins;
    }

    public static HeroBar create(GameObject heroBarAnchor) {
        return heroBarAnchor.AddComponent (typeof(HeroBar)).GetComponent<HeroBar> ().init ();
    }

    public HeroBar init () {
        ins = this;

        items = new Dictionary<Food.FOOD_TYPE, HeroBarItem>();

        heroBarIcon = GameObject.Find("heroBarIcon").GetComponent<UISprite>();
        UIButtonMessage msg = heroBarIcon.GetComponent<UIButtonMessage>();
        msg.target = gameObject;
        // The tap handler is resolved by name, so showHeroDetail must keep that name.
        msg.functionName = "showHeroDetail";

        heroBarAllValueLbl = GameObject.Find("heroBarAllValueLbl").GetComponent<UILabel>();

        var types = new List<Food.FOOD_TYPE>();
        types.Add(Food.FOOD_TYPE.MEAT);
        types.Add(Food.FOOD_TYPE.LEAF);
        types.Add(Food.FOOD_TYPE.SHIT);

        var labels = new List<string>();
        labels.Add("meat");
        labels.Add("leaf");
        labels.Add("shit");

        for(int i=0; i<types.Count; i++) {
            Food.FOOD_TYPE type = types[i];
            string nextLabel = labels[i];

            HeroBarItem newItem = new HeroBarItem();
            // Scene objects are found by names built from the labels, e.g. meatHolder with its
            // meatLbl and meatImg children.
            newItem.itemRef = GameObject.Find(nextLabel + "Holder");
            newItem.lbl = newItem.itemRef.transform.FindChild(nextLabel + "Lbl").GetComponent<UILabel>();
            newItem.sprite = newItem.itemRef.transform.FindChild(nextLabel + "Img").GetComponent<UISprite>();
            newItem.cnt = 0;

            items[type] = newItem;

            updateLbl(type);
        }

        heroBarSlider = GameObject.Find("heroBarSlider").GetComponent<UISprite>();
        // A maximum of 0 at start leaves the bar empty until setNewHeroInfo supplies a real
        // maximum.
        setAllValueMax(0);

        return this;
    }

    public void updateData(Dictionary<Food.FOOD_TYPE, int> initCnts) {
        foreach(KeyValuePair<Food.FOOD_TYPE, int> item in initCnts) {
            addFood(item.Key, item.Value);
        }
        updateSlider();
    }

    public void showHeroDetail() {
        HeroItem heroItem = HeroSystem.getIns().getCurrentItem();

        LevelUI.getIns().DetailHeroWindow.show(heroItem, false);
    }

    public void updateSlider () {
        // Also guards against division by zero when the max is 0. A full or overfull bar is shown
        // full, and a max of 0 empty; both tween too, so an earlier tween still running can't
        // overwrite them.
        if(allValue < allValueMax) {
            // E.g. 3 of 12 tweens the fill to 0.25.
            float finalValue = (float) allValue / allValueMax;

            DOTween.To(()=> heroBarSlider.fillAmount , x=> heroBarSlider.fillAmount = x, finalValue, 0.5f);
        } else {
            DOTween.To(()=> heroBarSlider.fillAmount , x=> heroBarSlider.fillAmount = x, allValueMax > 0 ? 1 : 0, 0.5f);
        }
    }

    void updateLbl(Food.FOOD_TYPE type) {
        HeroBarItem foodItem = items[type];
        foodItem.lbl.text = "" + foodItem.cnt;
    }

    public bool addFood(Food.FOOD_TYPE type, int cnt) {
        // There is no cap here: counts may pass the maximum, and the slider then shows full.
        HeroBarItem foodItem = items[type];

        AUtils.addPopAnimation(foodItem.sprite.transform, 50, 0.3f);
        
        foodItem.cnt += cnt;
        addAllValue(cnt);

        updateLbl(type);
        updateSlider();

        // True once the total meets the maximum, e.g. 12 of 12; with a maximum of 0 it is true
        // from the start.
        return allValue >= allValueMax;
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so callers see later changes and can alter the
    /// counts.
    /// </summary>
    public Dictionary<Food.FOOD_TYPE, HeroBarItem> getCollectedFood() {
        return items;
    }

    public void setNewHeroInfo(HeroItem itemInfo) {
        // resetAllLbl zeroes the per-type counts but not the total; setAllValueMax then zeroes the
        // total and sets the label to 0/max.
        resetAllLbl();
        heroBarIcon.spriteName = itemInfo.getIconSpriteName();
        setAllValueMax(itemInfo.getFoodMaxCnt());
    }

    void setAllValueMax(int max) {
        allValue = 0;
        allValueMax = max;
        heroBarAllValueLbl.text = 0 + "/" + max;
        updateSlider();
    }

    void addAllValue(int cnt) {
        allValue += cnt;
        heroBarAllValueLbl.text = allValue + "/" + allValueMax;
        updateSlider();
    }

    void resetAllLbl () {
        // When called from setNewHeroInfo, setAllValueMax replaces this text right after.
        heroBarAllValueLbl.text = "0/0";
        foreach(KeyValuePair<Food.FOOD_TYPE, HeroBarItem> item in items) {
            HeroBarItem nextItem = item.Value;

            nextItem.lbl.text = "0";
            nextItem.cnt = 0;
        }
        updateSlider();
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
}
