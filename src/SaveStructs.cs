/*
 * Serializable data classes used with Unity's JsonUtility: a per-hero model holding its recipe,
 * combat stats and progress counters, a pair of lists for food, and the hero save record, which
 * holds the current name plus all models.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable] public class PediaItemInfoModel {
    [SerializeField] public string name = string.Empty;
    /// <summary>
    /// Empty marks the root hero; otherwise this is the name of the parent hero in the evolution
    /// tree.
    /// </summary>
    [SerializeField] public string prevName = string.Empty;
    
    [SerializeField] public int foodMaxCnt;
    [SerializeField] public bool hideType;
    /// <summary>
    /// Recipe counts read by HeroSystem.getNextItem: 0 means that food must not be collected and 1
    /// or 2 means it must, where foods marked 1 need equal counts and a 2 needs twice that count. A
    /// mixValue of 1 makes the hero a fallback that ignores these.
    /// </summary>
    [SerializeField] public int meatValue;
    [SerializeField] public int leafValue;
    [SerializeField] public int shitValue;
    [SerializeField] public int mixValue;
    /// <summary>
    /// Open flag; together with winValue and totalValue it is the only data HeroSystem.init
    /// restores from a save.
    /// </summary>
    [SerializeField] public bool isOpenVar;
    [SerializeField] public string realName = "NO_NAME";
    [SerializeField] public string description = "DESCRIPTION";
    [SerializeField] public int stonePowerValue = 1;
    [SerializeField] public int scissorsPowerValue = 1;
    [SerializeField] public int paperPowerValue = 1;
    [SerializeField] public int hpValue = 1;
    [SerializeField] public int winValue;
    [SerializeField] public int totalValue;
    [SerializeField] public int evolutionStage;

    public PediaItemInfoModel(String name,
            string prevName,
            int foodMaxCnt,
            bool hideType,
            int meatValue,
            int leafValue,
            int shitValue,
            int mixValue,
            bool isOpenVar,
            string realName,
            string description,
            int stonePowerValue,
            int scissorsPowerValue,
            int paperPowerValue,
            int hpValue,
            int winValue,
            int totalValue,
            int evolutionStage) {

            this.name = name;
            this.prevName = prevName;
            this.foodMaxCnt = foodMaxCnt;
            this.hideType = hideType;
            this.meatValue = meatValue;
            this.leafValue = leafValue;
            this.shitValue = shitValue;
            this.mixValue = mixValue;
            this.isOpenVar = isOpenVar;
            this.realName = realName;
            this.description = description;
            this.stonePowerValue = stonePowerValue;
            this.scissorsPowerValue = scissorsPowerValue;
            this.paperPowerValue = paperPowerValue;
            this.hpValue = hpValue;
            this.winValue = winValue;
            this.totalValue = totalValue;
            this.evolutionStage = evolutionStage;
    }

}

[Serializable] public class FoodStruct {
    [SerializeField] public List<Vector3> foodPositions = new List<Vector3>();
    [SerializeField] public List<Food.FOOD_TYPE> foodTypes = new List<Food.FOOD_TYPE>();
}

/// <summary>
/// Produced by HeroSystem.saveToString; init reads heroesModels back by index, so their order must
/// match the hero table.
/// </summary>
[Serializable] public class HeroSystemStruct {
    [SerializeField] public String curHeroName;
    [SerializeField] public List<PediaItemInfoModel> heroesModels = new List<PediaItemInfoModel>();
}
