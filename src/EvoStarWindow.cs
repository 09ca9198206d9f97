/*
 * Lets the player choose between evolving into a given next hero for 3 stars and taking a rebirth
 * that grants 1 star. create adds the component and runs init, which wires the two buttons, caches
 * sprites found by name and writes the fixed "-3" and "+1" labels. show(item) stores the next hero
 * in savedNextItem and opens the window. evolution passes that stored hero to
 * GameSystem.cleanEvolve, while rebirth needs no payment.
 */
using UnityEngine;
using DG.Tweening;

public class EvoStarWindow : AbstractWindow {

	private UISprite evoIconFrom;
	private UISprite evoIconTo;
	private UISprite evoStarBack;
	private UISprite rebirthIconFrom;
	private UISprite rebirthIconTo;
	private UILabel evoStarLbl;
	private UILabel evoStarRebirthLbl;

	HeroItem savedNextItem;

	/// <summary>
	/// These are the star cost of evolving and the star reward of rebirth. init writes them to the
	/// labels only once, so changing them at runtime leaves the labels stale.
	/// </summary>
	private int DEFAULT_STAR_PRICE = 3;
	private int DEFAULT_STAR_REBIRTH_PRICE = 1;

	public EvoStarWindow() {
	}

	public static EvoStarWindow create(GameObject evoStarHolder) {
		return evoStarHolder.AddComponent<EvoStarWindow>().init();
	}

	private EvoStarWindow init() {
		AUtils.setButtonCallback(this.gameObject, "evoStarEvolutionHolder", "evolution");
		AUtils.setButtonCallback(this.gameObject, "evoStarRebirthHolder", "rebirth");

		evoIconFrom = GameObject.Find("evoStarIconFrom").GetComponent<UISprite>();
		evoIconTo = GameObject.Find("evoStarIconTo").GetComponent<UISprite>();
		evoStarBack = GameObject.Find("evoStarBack").GetComponent<UISprite>();

		rebirthIconFrom = GameObject.Find("evoStarRebirthIconFrom").GetComponent<UISprite>();
		rebirthIconTo = GameObject.Find("evoStarRebirthIconTo").GetComponent<UISprite>();

		evoStarLbl = GameObject.Find("evoStarStarLbl").GetComponent<UILabel>();
		evoStarLbl.text = "-" + DEFAULT_STAR_PRICE;

		evoStarRebirthLbl = GameObject.Find("evoStarRebirthLblLbl").GetComponent<UILabel>();
		evoStarRebirthLbl.text = "+" + DEFAULT_STAR_REBIRTH_PRICE;

		base.init();
		return this;

	}

	public override void updateView() {
		HeroItem rebirthItem = HeroSystem.getIns().getRebirthItem();
		HeroItem currentItem = HeroSystem.getIns().getCurrentItem();

		evoIconFrom.spriteName = currentItem.getIconSpriteName();
		rebirthIconFrom.spriteName = currentItem.getIconSpriteName();

		// Both target icons stay unchanged until show has stored a hero.
		if (savedNextItem != null) {
			evoIconTo.spriteName = savedNextItem.getIconSpriteName();

			rebirthIconTo.spriteName = rebirthItem.getIconSpriteName();
		}
	}

	public void evolution() {
		Sequence sq = DOTween.Sequence();
		// Stars are deducted only when the balance covers all 3; otherwise the back sprite blinks
		// red twice over 0.8 s.
		if (EarnBar.getIns().getStarCnt() >= DEFAULT_STAR_PRICE) {
			EarnBar.getIns().addStarCnt(-DEFAULT_STAR_PRICE);
			GameSystem.getIns().cleanEvolve(savedNextItem);
			hide();
		} else {
			Sounds.getIns().playSound(Sounds.TYPE.NOBUY);
			sq.Append(DOTween.To(()=>evoStarBack.color, x=>evoStarBack.color = x, Color.red, 0.2f));
			sq.Append(DOTween.To(()=>evoStarBack.color, x=>evoStarBack.color = x, Color.white, 0.2f));
			sq.Append(DOTween.To(()=>evoStarBack.color, x=>evoStarBack.color = x, Color.red, 0.2f));
			sq.Append(DOTween.To(()=>evoStarBack.color, x=>evoStarBack.color = x, Color.white, 0.2f));
		}
	}

	public void rebirth() {
		EarnBar.getIns().addStarCnt(DEFAULT_STAR_REBIRTH_PRICE);
		GameSystem.getIns().rebirth();
		hide();
	}

	public void show(HeroItem item) {
		updateView();
		savedNextItem = item;
		show();
	}


}
