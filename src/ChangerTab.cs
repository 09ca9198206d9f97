/*
 * Sells stars for gems through three buttons. init must run first: it wires each button so a click
 * sends the message key + "Star" to this object, and it stores that button's back sprite in items
 * under the same key. Each of those handlers passes its key, gem price and star count to buy,
 * which takes the sprite from items[key] so it can flash it.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class ChangerTab : MonoBehaviour {

	/// <summary>
	/// Gem prices and star amounts pair by suffix: 10 gems buy 1 star, 90 buy 10, and 90 buy 25.
	/// </summary>
	int PRICE0 = 10;
	int PRICE1 = 90;
	int PRICE2 = 90;
	int STARCNT0 = 1;
	int STARCNT1 = 10;
	int STARCNT2 = 25;

	Dictionary<string, ChangerTabItem> items = new Dictionary<string, ChangerTabItem>();


	public ChangerTab() {
	}

	public void init() {
		List<string> keyItems = new List<string>();
		keyItems.Add("change1");
		keyItems.Add("change10");
		keyItems.Add("change25");

		UIButtonMessage uiMsg;
		ChangerTabItem item;
		foreach (string key in keyItems) {
			// For key "change10" this looks up change10Holder/buttonHolder and names the handler
			// change10Star, which must match a public method below.
			uiMsg = transform.FindChild(key + "Holder").FindChild("buttonHolder").GetComponent<UIButtonMessage>();
			uiMsg.target = this.gameObject;
			uiMsg.functionName = key + "Star";	
			item = new ChangerTabItem();
			item.imgBtn = uiMsg.transform.FindChild("back").GetComponent<UISprite>();
			items[key] = item;
		}
	}

	public void change1Star() {
		AUtils.print("change1Star");
		buy("change1", PRICE0, STARCNT0);
	}
	public void change10Star() {
		AUtils.print("change10Star");
		buy("change10", PRICE1, STARCNT1);
	}
	public void change25Star() {
		AUtils.print("change25Star");
		buy("change25", PRICE2, STARCNT2);
	}

	private void buy(string key, int gemPrice, int starCnt) {
		ChangerTabItem item = items[key];
		Sequence sq = DOTween.Sequence();
		// Gems are deducted only when the balance covers the full price. On success the back
		// sprite tweens to green and back to white in 0.4 s; on failure it blinks red twice over
		// 0.8 s.
		if (EarnBar.getIns().getGemCnt() >= gemPrice) {
			EarnBar.getIns().addGemCnt(-gemPrice);
			EarnBar.getIns().addStarCnt(starCnt);
			sq.Append(DOTween.To(()=>item.imgBtn.color, x=>item.imgBtn.color = x, Color.green, 0.2f));
			sq.Append(DOTween.To(()=>item.imgBtn.color, x=>item.imgBtn.color = x, Color.white, 0.2f));
			Sounds.getIns().playSound(Sounds.TYPE.BUY);
			AnalyticSystem.logEvent("ChangerTab: " + key);
		} else {
			Sounds.getIns().playSound(Sounds.TYPE.NOBUY);
			sq.Append(DOTween.To(()=>item.imgBtn.color, x=>item.imgBtn.color = x, Color.red, 0.2f));
			sq.Append(DOTween.To(()=>item.imgBtn.color, x=>item.imgBtn.color = x, Color.white, 0.2f));
			sq.Append(DOTween.To(()=>item.imgBtn.color, x=>item.imgBtn.color = x, Color.red, 0.2f));
			sq.Append(DOTween.To(()=>item.imgBtn.color, x=>item.imgBtn.color = x, Color.white, 0.2f));
		}
	}

	public class ChangerTabItem {
		public UISprite imgBtn;
		public ChangerTabItem() {}
	}
}
