/*
 * Offers two paid ways to replace the current hero: devolution, priced in gems by the hero's
 * evolution stage, and rebirth at a fixed 4 gems. create adds the component and runs init, which
 * wires three buttons, caches sprites and the price label found by name, and fills that label.
 * updateView shows the current hero's icon beside the devolution and rebirth targets supplied by
 * HeroSystem. show will not open for the first hero, and it refreshes the price before opening.
 * Each purchase either charges gems, calls GameSystem and closes the window, or plays the refusal
 * sound and blinks its button red.
 */
using UnityEngine;
using DG.Tweening;

public class DevoWindow : AbstractWindow {

	private UISprite devoIconFrom;
	private UISprite devoIconTo;
	private UISprite devoBack;
	private UISprite rebirthIconFrom;
	private UISprite rebirthIconTo;
	private UISprite rebirthBack;
	private UILabel devolLbl;

	private int priceDevo;

	private int DEFAULT_GEM_PRICE = 2;
	private int REBIRTH_PRICE = 4;

	public DevoWindow() {
	}

	public static DevoWindow create(GameObject devoHolder) {
		return devoHolder.AddComponent<DevoWindow>().init();
	}

	private DevoWindow init() {
		AUtils.setButtonCallback(this.gameObject, "devoCloseBtnImg", "hide");
		AUtils.setButtonCallback(this.gameObject, "devolutionHolder", "devolution");
		AUtils.setButtonCallback(this.gameObject, "rebirthHolder", "rebirth");

		devoIconFrom = GameObject.Find("devoIconFrom").GetComponent<UISprite>();
		devoIconTo = GameObject.Find("devoIconTo").GetComponent<UISprite>();
		devoBack = GameObject.Find("devoBack").GetComponent<UISprite>();

		rebirthIconFrom = GameObject.Find("rebirthIconFrom").GetComponent<UISprite>();
		rebirthIconTo = GameObject.Find("rebirthIconTo").GetComponent<UISprite>();
		rebirthBack = GameObject.Find("rebirthBack").GetComponent<UISprite>();

		Transform devoGemHolder = GameObject.Find("devolutionHolder").transform.FindChild("devoGemHolder");
		devolLbl = devoGemHolder.FindChild("devoGemLbl").GetComponent<UILabel>();
		calcPriceForDevoLbl();

		base.init();
		return this;
	}

	public override void updateView() {
		HeroItem devoItem = HeroSystem.getIns().getDevoItem();
		HeroItem rebirthItem = HeroSystem.getIns().getRebirthItem();
		HeroItem currentItem = HeroSystem.getIns().getCurrentItem();

		devoIconFrom.spriteName = currentItem.getIconSpriteName();
		rebirthIconFrom.spriteName = currentItem.getIconSpriteName();

		devoIconTo.spriteName = devoItem.getIconSpriteName();
		rebirthIconTo.spriteName = rebirthItem.getIconSpriteName();
	}

	public void rebirth() {
		Sequence sq = DOTween.Sequence();
		if (EarnBar.getIns().getGemCnt() >= REBIRTH_PRICE) {
			EarnBar.getIns().addGemCnt(-REBIRTH_PRICE);
			GameSystem.getIns().rebirth();
			hide();
		} else {
			Sounds.getIns().playSound(Sounds.TYPE.NOBUY);
			sq.Append(DOTween.To(()=>rebirthBack.color, x=>rebirthBack.color = x, Color.red, 0.2f));
			sq.Append(DOTween.To(()=>rebirthBack.color, x=>rebirthBack.color = x, Color.white, 0.2f));
			sq.Append(DOTween.To(()=>rebirthBack.color, x=>rebirthBack.color = x, Color.red, 0.2f));
			sq.Append(DOTween.To(()=>rebirthBack.color, x=>rebirthBack.color = x, Color.white, 0.2f));
		}
	}

	public void devolution() {
		// The price is recomputed before the check so that the charge matches the current hero's
		// stage, even if the stage changed since the label was last set.
		calcPriceForDevoLbl();
		int playerGem = EarnBar.getIns().getGemCnt();
		Sequence sq = DOTween.Sequence();
		if (playerGem >= priceDevo) {
			EarnBar.getIns().addGemCnt(-priceDevo);
			GameSystem.getIns().devolve();
			hide();
		} else {
			Sounds.getIns().playSound(Sounds.TYPE.NOBUY);
			sq.Append(DOTween.To(()=>devoBack.color, x=>devoBack.color = x, Color.red, 0.2f));
			sq.Append(DOTween.To(()=>devoBack.color, x=>devoBack.color = x, Color.white, 0.2f));
			sq.Append(DOTween.To(()=>devoBack.color, x=>devoBack.color = x, Color.red, 0.2f));
			sq.Append(DOTween.To(()=>devoBack.color, x=>devoBack.color = x, Color.white, 0.2f));
		}
	}

	public void calcPriceForDevoLbl() {
		// The price is stage times 2: a hero at evolution stage 3 costs 6 gems, and a stage of 0
		// makes devolution free.
		priceDevo = HeroSystem.getIns().getCurrentItem().getEvolutionStage() * DEFAULT_GEM_PRICE;
		devolLbl.text = priceDevo.ToString();
	}

	public new void show() {
		AUtils.print("hero detail show");
		// When isCurItemFirst is true the call does nothing, so the window stays closed and its
		// price is not refreshed.
		if (!HeroSystem.getIns().isCurItemFirst()) {
			calcPriceForDevoLbl();
			base.show();
		}
	}
}
