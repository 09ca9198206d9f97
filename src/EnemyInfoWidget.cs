/*
 * Shows the enemy's name and health: init looks up a name label, a fill sprite and a value label
 * by object name, and it must run before either setter.
 */
using UnityEngine;

public class EnemyInfoWidget : MonoBehaviour {
	UILabel nameLbl;
	UISprite sliderHp;
	UILabel valueHp;



	static EnemyInfoWidget ins = null;
	public static EnemyInfoWidget getIns() {
		return ins;
	}

	public EnemyInfoWidget init() {
		ins = this;
		nameLbl = GameObject.Find("enemyInfoName").GetComponent<UILabel>();

		sliderHp = GameObject.Find("enemyInfoSlider").GetComponent<UISprite>();
		valueHp = GameObject.Find("enemyInfoHpValue").GetComponent<UILabel>();

		return this;
	}

	public void setName(string what) {
		nameLbl.text = what;
	}
	
	public void setHpValue(int cur, int max) {
		valueHp.text = cur + "/" + max;
		// For example, cur 30 and max 120 show "30/120", and the fill tweens to 0.25 over half a
		// second.
		float nextFill = (float)cur/max;
		DG.Tweening.DOTween.To(()=> sliderHp.fillAmount, x=> sliderHp.fillAmount = x, nextFill, 0.5f);
	}
}
