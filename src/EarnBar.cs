/*
 * Shows the player's star, gem and energy counts, each as a label beside an icon. The values are
 * held here, set by updateData or changed by the add methods, and every change rewrites the label
 * and plays a pop animation on the icon. addEnergyCnt never raises energy past ENERGY_MAX and
 * never lets it drop below zero.
 */
using UnityEngine;

public class EarnBar : MonoBehaviour {

    UILabel gemLbl;
    UILabel starLbl;
    UILabel energyLbl;

    UISprite gemImg;
    UISprite starImg;
    UISprite energyImg;

    UILabel timeLbl;
    UILabel limitLbl;

    int starCnt;
    int gemCnt;
    int energyCnt;

    /// <summary>
    /// The cap applies only to gains through addEnergyCnt; updateData stores energy as given.
    /// </summary>
    int ENERGY_MAX = 6;

    static EarnBar ins = null;

    public static EarnBar getIns() {
        return ins;
    }

    public static EarnBar create(GameObject earnBarAnchor) {
        return earnBarAnchor.AddComponent (typeof(EarnBar)).GetComponent<EarnBar> ().init ();
    }

    public EarnBar init () {
        ins = this;
        // Children are found by fixed names under an offset child. init must run before any update
        // call, since the labels are null until then.
        var offset = transform.FindChild("offset");

        var gemHolder = offset.FindChild("gemHolder");
        var starHolder = offset.FindChild("starHolder");
        var energyHolder = offset.FindChild("energyHolder");

        gemLbl    = gemHolder.FindChild("gemLbl").GetComponent<UILabel>();
        starLbl   = starHolder.FindChild("starLbl").GetComponent<UILabel>();
        energyLbl = energyHolder.FindChild("energyLbl").GetComponent<UILabel>();

        gemImg    = gemHolder.FindChild("gemImg").GetComponent<UISprite>();
        starImg   = starHolder.FindChild("starImg").GetComponent<UISprite>();
        energyImg = energyHolder.FindChild("energyImg").GetComponent<UISprite>();

        return this;
    }

    /// <summary>
    /// Used to load stored values; all three icons pop even when a value is unchanged.
    /// </summary>
    public void updateData(int starCnt, int gemCnt, int energyCnt) {
        this.starCnt = starCnt;
        this.gemCnt = gemCnt;
        this.energyCnt = energyCnt;

        updateStar();
        updateGem();
        updateEnergy();
    }

    void updateGem() {
        gemLbl.text = gemCnt.ToString();
        AUtils.addPopAnimation(gemImg.transform, 50, 0.3f);
    }

    void updateStar() {
        starLbl.text = starCnt.ToString();
        AUtils.addPopAnimation(starImg.transform, 50, 0.3f);
    }

    void updateEnergy() {
        energyLbl.text = energyCnt.ToString();
        AUtils.addPopAnimation(energyImg.transform, 50, 0.3f);
    }

    public int getStarCnt() {
        return starCnt;
    }

    public int getGemCnt() {
        return gemCnt;
    }

    public int getEnergyCnt() {
        return energyCnt;
    }

    public void addStarCnt(int what) {
        starCnt += what;
        updateStar();
    }

    public void addGemCnt(int what) {
        gemCnt += what;
        updateGem();
    }

    public void addEnergyCnt(int what) {
        // A gain that would pass the cap is clipped to it: at 5, adding 2 gives 6. Spending is
        // always applied.
        if(energyCnt + what > ENERGY_MAX && what > 0) {
            // Max with 0 covers energy that is already above the cap: at 8 after updateData, the
            // gain becomes 0 rather than negative.
            what = Mathf.Max(ENERGY_MAX - energyCnt, 0);
        }
        energyCnt += what;

        // Clamped before the label update, so the label never shows a negative value.
        if(energyCnt < 0) {
            energyCnt = 0;
        }
        updateEnergy();
    }
}
