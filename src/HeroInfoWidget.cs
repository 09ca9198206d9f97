/*
 * Shows the hero's name, health and reward counts. init finds the name and health widgets by
 * object name, then finds one label and one sprite for every RewardType value. setHpValue and
 * setReward update these widgets with a short tween.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroInfoWidget : MonoBehaviour {
	UILabel nameLbl;
	UISprite sliderHp;
	UILabel valueHp;

	class HeroInfoItem {
		public UILabel lbl;
		public UISprite sprite;
		public HeroInfoItem(UILabel lbl, UISprite sprite) {
			this.lbl = lbl;
			this.sprite = sprite;
		}
	}

	Dictionary<RewardType, HeroInfoItem> rewardItems = new Dictionary<RewardType, HeroInfoItem>();

	static HeroInfoWidget ins = null;
	public static HeroInfoWidget getIns() {
		return ins;
	}

	public HeroInfoWidget init() {
		ins = this;
		nameLbl = GameObject.Find("heroInfoName").GetComponent<UILabel>();

		sliderHp = GameObject.Find("heroInfoSlider").GetComponent<UISprite>();
		valueHp = GameObject.Find("heroInfoHpValue").GetComponent<UILabel>();

		// Names are built from the lower-cased enum name, so GEM looks for "gemLbl" and "gemImg".
		// Add throws if init runs twice on the same instance, because rewardItems is never
		// cleared.
		foreach (RewardType key in System.Enum.GetValues(typeof(RewardType))) {
			string rewardName = key.ToString().ToLower();
			UILabel l = GameObject.Find(rewardName + "Lbl").GetComponent<UILabel>();
			UISprite s = GameObject.Find(rewardName + "Img").GetComponent<UISprite>();
			rewardItems.Add(key, new HeroInfoItem(l, s));

		}

		return this;
	}

	public void setName(string what) {
		nameLbl.text = what;
	}

	public void setHpValue(int cur, int max) {
		valueHp.text = cur + "/" + max;
		// For example, cur 45 and max 60 give a fill target of 0.75.
		float nextFill = (float)cur/max;
		DG.Tweening.DOTween.To(()=> sliderHp.fillAmount, x=> sliderHp.fillAmount = x, nextFill, 0.5f);
	}

	public void setReward(RewardType type, int value) {
		// A type that has no entry in rewardItems throws KeyNotFoundException.
		rewardItems[type].lbl.text = value.ToString();
		AUtils.addPopAnimation(rewardItems[type].sprite.transform, 50, 0.3f);
	}


}
