/*
 * Shows one hero's stats in a detail panel that can be opened from the encyclopedia window and can
 * send the player back there on close. create adds the component and runs init, which caches
 * labels found by scene object names, wires the close button and two share buttons, and starts an
 * endless pulse on the hero icon. show(item, needReturnToPedia) fills every label from the
 * HeroItem, hides the encyclopedia and opens this window. hide reopens the encyclopedia only when
 * that flag was set. The share callbacks read curItem, so they rely on show having run first.
 */
using UnityEngine;
using DG.Tweening;

public class DetailHeroWindow : AbstractWindow {

	private SpriteRenderer heroIcon;
	private UILabel heroName;
	private UILabel heroDesc;
	private UILabel stoneValue;
	private UILabel scissorsValue;
	private UILabel paperValue;
	private UILabel hpValue;
	private UILabel winValue;
	private UILabel totalValue;

	private bool needReturnToPedia;
	private HeroItem curItem;

	public DetailHeroWindow() {
	}

	public static DetailHeroWindow create(GameObject detailHeroHolder) {
		return detailHeroHolder.AddComponent<DetailHeroWindow>().init();
	}

	private DetailHeroWindow init() {
		AUtils.setButtonCallback(this.gameObject, "detailCloseBtnImg", "hide");
		AUtils.print("DetailHeroWindow init");
		Transform detailPanel = GameObject.Find("pDetail").transform;
		heroIcon = detailPanel.FindChild("detailHeroIcon").GetComponent<SpriteRenderer>();
		heroIcon.sprite = GameSystem.getSprite("hero2");

		heroName = detailPanel.FindChild("detailHeroName").GetComponent<UILabel>();
		heroDesc = detailPanel.FindChild("detailHeroDesc").GetComponent<UILabel>();

		Transform elements = GameObject.Find("detailHeroElementsHolder").transform;
		stoneValue = elements.FindChild("elLbl0").GetComponent<UILabel>();
		scissorsValue = elements.FindChild("elLbl1").GetComponent<UILabel>();
		paperValue = elements.FindChild("elLbl2").GetComponent<UILabel>();

		Transform hp = GameObject.Find("detailHeroHPHolder").transform;
		hpValue = hp.FindChild("hpValue").GetComponent<UILabel>();

		Transform win = GameObject.Find("detailHeroWinHolder").transform;
		winValue = win.FindChild("winValue").GetComponent<UILabel>();

		Transform total = GameObject.Find("detailHeroTotalGameHolder").transform;
		totalValue = total.FindChild("totalValue").GetComponent<UILabel>();

		AUtils.setButtonCallback(this.gameObject, detailPanel.FindChild("detailHeroShareBtn"), "shareCallback");
		AUtils.setButtonCallback(this.gameObject, detailPanel.FindChild("detailHeroShareVkBtn"), "shareVkCallback");

		// Pulse: the icon stretches by 10 on local Y over 0.5 s and returns over 0.5 s, and
		// SetLoops(-1) repeats this without end.
		Vector3 scale = heroIcon.transform.localScale;
		Sequence sq = DOTween.Sequence();
		sq.Append(heroIcon.transform.DOScale(scale + new Vector3(0, 10, 0), 0.5f));
		sq.Append(heroIcon.transform.DOScale(scale, 0.5f));
		sq.SetLoops(-1);

		base.init();
		return this;
	}

	public override void updateView() {
	}

	/// <summary>
	/// needReturnToPedia is stored so that a later hide knows whether to reopen the encyclopedia.
	/// PediaItemClick passes true.
	/// </summary>
	public void show(HeroItem item, bool needReturnToPedia) {
		curItem = item;
		this.needReturnToPedia = needReturnToPedia;
		heroIcon.sprite = GameSystem.getSprite(item.getHeroSpriteName());
		heroName.text = item.getRealName();
		heroDesc.text = item.getDescription();
		stoneValue.text = item.getStonePowerValue().ToString();
		scissorsValue.text = item.getScissorsPowerValue().ToString();
		paperValue.text = item.getPaperPowerValue().ToString();
		hpValue.text = item.getHpValue().ToString();
		winValue.text = item.getWinValue().ToString();
		totalValue.text = item.getTotalValue().ToString();
		LevelUI.getIns().PediaWindow.hide();
		show();
	}

	/// <summary>
	/// Declared with new, not override, so this Pedia-returning hide runs only when it is called on
	/// a DetailHeroWindow reference. A call through an AbstractWindow reference runs the base hide
	/// alone.
	/// </summary>
	public new void hide() {
		base.hide();
		if (needReturnToPedia) {
			LevelUI.getIns().PediaWindow.show();
		}
	}

	public void shareCallback() {
		AUtils.print("DetailHeroWindow shareCallback");
		// Passes the display name and the internal name of the hero last given to show.
		SocialController.Instance.Share(curItem.getRealName(), curItem.getName());
		AnalyticSystem.logEvent("share fb");
	}

	public void shareVkCallback() {
		AUtils.print("DetailHeroWindow shareVkCallback");
		AndroidUtils.shareNewEvo(curItem.getRealName(), curItem.getName());
		AnalyticSystem.logEvent("share vk");
	}
}
