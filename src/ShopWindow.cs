/*
 * Shop window with upgrade, changer and seller tabs. init registers each tab's panel and button,
 * attaches its behaviour and then calls the base init. Tab buttons call "<key>TabClick" by name,
 * and each entry point selects a tab before showing the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopWindow : AbstractWindow {

	public class TabItem {
		public GameObject wnd;
		public GameObject btn;
		public Vector3 initPosBtn;

		public TabItem(GameObject wnd, GameObject btn, Vector3 initPosBtn) {
			this.wnd = wnd;
			this.btn = btn;
			this.initPosBtn = initPosBtn;
		}
	}

	/// <summary>
	/// Keyed by tab name. Each entry keeps the button's original local position, so repeated
	/// selection never stacks the raise.
	/// </summary>
	Dictionary<string, TabItem> tabs = new Dictionary<string, TabItem>();

	public static ShopWindow create(GameObject shopHolder) {
		return shopHolder.AddComponent<ShopWindow>().init();
	}

	ShopWindow init() {
		AUtils.setButtonCallback(gameObject, transform, "shopCloseBtnImg", "hide");

		// upgrade
		Transform panelUpgrade = addTabItems("upgrade"); 
		panelUpgrade.gameObject.AddComponent<UpgradeTab>().init();

		// changer 
		Transform panelChanger = addTabItems("changer"); 
		panelChanger.gameObject.AddComponent<ChangerTab>().init();

		// seller
		Transform panelSeller = addTabItems("seller"); 
		panelSeller.gameObject.AddComponent<SellerTab>().init();



		base.init();

		return this;
	}

	public void upgradeTabClick() {
		showTab("upgrade");
	}

	public void changerTabClick() {
		showTab("changer");
	}

	public void sellerTabClick() {
		showTab("seller");
	}

	/// <summary>
	/// The chosen tab's button is raised 20 units and its panel activated, while every other tab is
	/// restored and hidden. A name that matches no key hides all panels.
	/// </summary>
	void showTab(string name) {
		Sounds.getIns().playSound(Sounds.TYPE.BUTTON);
		foreach (KeyValuePair<string, TabItem> entry in tabs) {
			if (name.Equals(entry.Key)) {
				entry.Value.btn.transform.localPosition = entry.Value.initPosBtn + new Vector3(0, 20, 0);
				entry.Value.wnd.SetActive(true);
			} else {
				entry.Value.btn.transform.localPosition = entry.Value.initPosBtn;
				entry.Value.wnd.SetActive(false);
			}
		}

	}

	public override void updateView() {	
	}

	/// <summary>
	/// This hides the base show rather than overriding it, so a call through an AbstractWindow
	/// reference skips the tab selection.
	/// </summary>
	public new void show() {
		upgradeTabClick();
		base.show();

	}
	public void showUpgrade() {
		upgradeTabClick();
		base.show();

	}

	public void showChanger() {
		changerTabClick();
		base.show();

	}

	public void showSeller() {
		sellerTabClick();
		base.show();

	}

	/// <summary>
	/// Expects children named "&lt;key&gt;Panel" and "&lt;key&gt;TabBtn"; if either is missing, the
	/// lookup returns null and the next line throws.
	/// </summary>
	Transform addTabItems(string key) {

		Transform _panel = transform.FindChild(key+"Panel");
		Transform _btn = transform.FindChild(key+"TabBtn");

		tabs[key] = new TabItem(_panel.gameObject, _btn.gameObject, _btn.transform.localPosition);

		AUtils.setButtonCallback(gameObject, _btn, key + "TabClick");

		return _panel;
	}



}
