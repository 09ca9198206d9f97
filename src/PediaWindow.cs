/*
 * An encyclopedia grid of hero slots named heroItem0 to heroItem16. init makes each slot clickable
 * by adding a collider, a UIButton and a PediaItemClick. show refreshes the grid from HeroSystem
 * before opening.
 */
using UnityEngine;

public class PediaWindow : AbstractWindow {

	private PediaItemInfo[] items;

	public PediaWindow() {
	}

	public static PediaWindow create(GameObject pediaHolder) {
		return pediaHolder.AddComponent<PediaWindow>().init();
	}

	private PediaWindow init() {
		UIButtonMessage uiMsg = GameObject.Find("pediaCloseBtnImg").GetComponent<UIButtonMessage>();
		uiMsg.target = this.gameObject;
		uiMsg.functionName = "hide";

		parsePediaTree();
		base.init();
		return this;
	}

	public PediaItemInfo[] getItems() {
		return items;
	}

	private void parsePediaTree() {
		items = new PediaItemInfo[17];
		for (int i = 0; i < 17; i++) {
			PediaItemInfo item = GameObject.Find("heroItem" + i).GetComponent<PediaItemInfo>();
			item.gameObject.AddComponent<BoxCollider>();
			item.gameObject.AddComponent<UIButton>();
			item.gameObject.AddComponent<PediaItemClick>().init(item);
			item.spr = item.gameObject.GetComponent<UISprite>();
			items[i] = item;
		}
	}

	public override void updateView() {
		HeroItem curItem = HeroSystem.getIns().getCurrentItem();
		// Slot i mirrors HeroSystem item i, so the hero list must hold no more than the 17 parsed
		// slots. The slot whose name matches the current hero is marked as selected.
		for (int i = 0; i < HeroSystem.getIns().getItems().Count; i++) {
			HeroItem hItem = HeroSystem.getIns().getItems()[i];
			PediaItemInfo item = items[i];
			item.Name = hItem.getName();
			item.checkOpen(hItem.getIconSpriteName(), hItem.isOpen());
			item.setState(curItem.getName().Equals(item.Name));
		}
	}

	public new void show() {
		updateView();
		base.show();
	}

	public class PediaItemClick : MonoBehaviour {
		PediaItemInfo item;
		public PediaItemClick() {}

		public PediaItemClick init(PediaItemInfo item) {
			this.item = item;
			return this;
		}

		/// <summary>
		/// Clicks on heroes that are missing or still closed do nothing. An open hero opens its
		/// details with needReturnToPedia set to true, which hides this window until the detail
		/// window closes.
		/// </summary>
		public void OnClick() {
			HeroItem hItem = HeroSystem.getIns().getHeroItemByPediaInfo(item);
			if (hItem != null) {
				AUtils.print("pediaItem.OnClick, hItem.isOpen: " + hItem.isOpen());
				if (hItem.isOpen()) {
					LevelUI.getIns().DetailHeroWindow.show(hItem, true);
				}
			}
		}
	}

}
