/*
 * Upgrade tab with one row each for meat, leaf and shit. init parses each lower-case name
 * upper-cased into Food.FOOD_TYPE, finds the row's labels and button back, and routes the button
 * message to "<name>Callback". Each callback calls buyItem, which spends gems through EarnBar,
 * raises the level in Inventory and flashes the button.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class UpgradeTab : MonoBehaviour {

	public class UpgradeTabItem {
		public UILabel startLbl;
		public UILabel nextLbl;
		public UISprite imgBtn;
	}

	/// <summary>
	/// Gem cost of every upgrade.
	/// </summary>
	int UPGRADE_PRICE = 10;

	Dictionary<Food.FOOD_TYPE, UpgradeTabItem> items = new Dictionary<Food.FOOD_TYPE, UpgradeTabItem>();

	public void init() {

		List<string> names = new List<string>() {"meat", "leaf", "shit"};

		foreach (string name in names) {
			UpgradeTabItem item = new UpgradeTabItem();
			Food.FOOD_TYPE type = (Food.FOOD_TYPE)System.Enum.Parse(typeof(Food.FOOD_TYPE), name.ToUpper());
			items[type] = item;
			Transform holder = transform.FindChild(name + "UpgradeHolder");
			item.startLbl = holder.FindChild(name + "StartHolder").FindChild("lbl").GetComponent<UILabel>();
			item.nextLbl = holder.FindChild(name + "NextHolder").FindChild("lbl").GetComponent<UILabel>();
			item.imgBtn = holder.FindChild("buttonHolder").FindChild("back").GetComponent<UISprite>();
			UIButtonMessage btnMsg = holder.FindChild("buttonHolder").GetComponent<UIButtonMessage>();
			btnMsg.target = gameObject;
			btnMsg.functionName = name + "Callback";

			int value = Inventory.getIns().getCntMax(type);
			item.startLbl.text = value.ToString();
			// The next value is shown as the current maximum plus 10, worked out here rather than
			// read from Inventory.
			item.nextLbl.text = (value + 10).ToString();
		}
	}

	public void meatCallback() {
		buyItem(Food.FOOD_TYPE.MEAT);
	}
	public void leafCallback() {
		buyItem(Food.FOOD_TYPE.LEAF);
	}
	public void shitCallback() {
		buyItem(Food.FOOD_TYPE.SHIT);
	}

	void buyItem(Food.FOOD_TYPE type) {
		UpgradeTabItem item = items[type];
		// Made before the branch so both outcomes append their flash to the same sequence.
		DG.Tweening.Sequence colorSeq = DG.Tweening.DOTween.Sequence();
		AUtils.print("buyitem test: " + EarnBar.getIns().getGemCnt());
		// The test is greater-or-equal, so exactly 10 gems is enough. For example, 12 gems leaves
		// 2 after the purchase, while 9 leaves the state unchanged and plays the red flash.
		if (EarnBar.getIns().getGemCnt() >= UPGRADE_PRICE) {
			EarnBar.getIns().addGemCnt(-UPGRADE_PRICE);
			Inventory.getIns().incUpgradeLevel(type);
			// The maximum is read again after the level increase, so a maximum of 30 that becomes
			// 40 shows 40 and 50.
			int value = Inventory.getIns().getCntMax(type);

			item.startLbl.text = value.ToString();
			item.nextLbl.text = (value + 10).ToString();

			colorSeq.Append(DG.Tweening.DOTween.To(()=> item.imgBtn.color, x=> item.imgBtn.color = x, Color.green, 0.2f));
			colorSeq.Append(DG.Tweening.DOTween.To(()=> item.imgBtn.color, x=> item.imgBtn.color = x, Color.white, 0.2f));
			Sounds.getIns().playSound(Sounds.TYPE.BUY);
			AnalyticSystem.logEvent("UpgradeTab buy: " + type);
		} else {
			Sounds.getIns().playSound(Sounds.TYPE.NOBUY);
			// Two red and white pulses take 0.8 s; success uses one green pulse of 0.4 s.
			colorSeq.Append(DG.Tweening.DOTween.To(()=> item.imgBtn.color, x=> item.imgBtn.color = x, Color.red, 0.2f));
			colorSeq.Append(DG.Tweening.DOTween.To(()=> item.imgBtn.color, x=> item.imgBtn.color = x, Color.white, 0.2f));
			colorSeq.Append(DG.Tweening.DOTween.To(()=> item.imgBtn.color, x=> item.imgBtn.color = x, Color.red, 0.2f));
			colorSeq.Append(DG.Tweening.DOTween.To(()=> item.imgBtn.color, x=> item.imgBtn.color = x, Color.white, 0.2f));

		}



	}

}
