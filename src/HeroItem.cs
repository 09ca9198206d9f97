/*
 * Wraps a PediaItemInfoModel and exposes its fields through getters. open, incGamesCnt and
 * incWinCnt write into that model object, so anything else holding the same model sees the change.
 * Icon names add "Icon" to the model name, so "Rex" gives "RexIcon", while the hero sprite uses
 * the name unchanged.
 */
using UnityEngine;

public class HeroItem {
    public PediaItemInfoModel model;

    public HeroItem(PediaItemInfoModel model) {
        this.model = model;
    }

    public void open() {
        this.model.isOpenVar = true;
    }

    public bool isOpen() {
        return model.isOpenVar;
    }

    public int getFoodMaxCnt() {
        return model.foodMaxCnt;
    }

    public bool isHidden() {
        return model.hideType;
    }

    public int getMeatValue() {
        return model.meatValue;
    }

    public int getLeafValue() {
        return model.leafValue;
    }

    public int getShitValue() {
        return model.shitValue;
    }

    public int getMixValue() {
        return model.mixValue;
    }

    public string getIconSpriteName() {
        return model.name + "Icon";
    }

    public string getHeroSpriteName() {
        return model.name;
    }

    public string getName() {
        return model.name;
    }

    public string getPrevName() {
        return model.prevName;
    }

    public string getRealName() {
        return model.realName;
    }

    public string getDescription() {
        return model.description;
    }

    public int getStonePowerValue() {
        return model.stonePowerValue;
    }

    public int getScissorsPowerValue() {
        return model.scissorsPowerValue;
    }

    public int getPaperPowerValue() {
        return model.paperPowerValue;
    }

    public int getHpValue() {
        return model.hpValue;
    }

    public int getWinValue() {
        return model.winValue;
    }

    public int getTotalValue() {
        return model.totalValue;
    }

    public int getEvolutionStage() {
        return model.evolutionStage;
    }

    /// <summary>
    /// The games count is kept in totalValue, which getTotalValue returns.
    /// </summary>
    public void incGamesCnt() {
        model.totalValue ++;
    }

    public void incWinCnt() {
        model.winValue ++;
    }
}
