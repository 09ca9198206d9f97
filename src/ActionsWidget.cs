/*
 * Runs the stone, scissors and paper exchange of the mini game. init finds three hero and three
 * enemy action holders, keeps them in static lists and gives each hero holder a click handler. A
 * click picks a random enemy action, tweens both cards toward each other and back, then hands both
 * card types to MiniGameSystem. The lists, sh and the instance are static, so init must run before
 * any click or power setter.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class ActionsWidget : MonoBehaviour {

	public class ActionsItem {
		public GameObject itemRef;
		public MiniGameSystem.CardType type;
		public UILabel lbl;

		public ActionsItem(GameObject itemRef, MiniGameSystem.CardType type, UILabel lbl) {
			this.itemRef = itemRef;
			this.type = type;
			this.lbl = lbl;
		}
	}

	public class HeroActionClick : MonoBehaviour {
		GameObject item;
		int index;
		static DG.Tweening.TweenCallback cm;

		public void init(GameObject item, int index) {
			this.item = item;
			this.index = index;
		}

		public void OnClick() {
			// The enemy card is picked and both positions are read before the guard, so even an
			// ignored click draws a random number.
			int enemyIndex = AUtils.randInt(0, 3);
			ActionsItem enemyAction = enemyActions[enemyIndex];
			GameObject enemyItem = enemyAction.itemRef;

			Vector3 heroInitPos = item.transform.position;
			Vector3 enemyInitPos = enemyItem.transform.position;

			if (MiniGameSystem.canHandle && !MiniGameSystem.isEnd) {
				// Nothing here sets canHandle back to true, so later clicks are ignored until
				// other code resets it.
				MiniGameSystem.canHandle = false;

				// One-second timeline: the hero moves to (0, -sh/2) and back while the enemy moves
				// to (0, +sh/2) and back, the bang shows at 0.3 s, and scoring runs once both have
				// returned.
				DG.Tweening.Sequence mySeq = DG.Tweening.DOTween.Sequence();
				mySeq.Append(item.transform.DOMove(new Vector3(0, -sh/2, 0), 0.5f));
				mySeq.InsertCallback(0.3f,()=>MiniGameSystem.getIns().showBang(new Vector3(0, 0, 0)));
				mySeq.Append(item.transform.DOMove(heroInitPos, 0.5f));
				mySeq.Insert(0, enemyItem.transform.DOMove(new Vector3(0, +sh/2, 0), 0.5f));
				mySeq.Insert(0.5f, enemyItem.transform.DOMove(enemyInitPos, 0.5f));
				mySeq.AppendCallback(()=>MiniGameSystem.getIns().checkResultForTypes(heroActions[index].type, enemyAction.type));

			}

		}
	}



	static List<ActionsItem> heroActions = new List<ActionsItem>();
	static List<ActionsItem> enemyActions = new List<ActionsItem>();
	static ActionsWidget ins = null;
	public static ActionsWidget getIns() {
		return ins;
	}

	static float sh;
	public ActionsWidget init() {
		ins = this;
		AUtils.print("actions widget begin");
		heroActions.Clear();
		enemyActions.Clear();
		for (int i=0; i<3; i++) {
			GameObject heroHolder = GameObject.Find("actionHolder" +i);
			GameObject enemyHolder = GameObject.Find("enemyActionHolder" +i);
			UILabel heroLbl = heroHolder.transform.FindChild("action" + i + "Lbl").GetComponent<UILabel>();
			UILabel enemyLbl = enemyHolder.transform.FindChild("action" + i + "Lbl").GetComponent<UILabel>();
			// Mirrors the enemy holder across y, shifted up by 1, at x 0. For example, a hero
			// holder at y -2 puts its enemy at y 3.
			enemyHolder.transform.position = new Vector3(0, -heroHolder.transform.position.y+1, 0);
			heroHolder.AddComponent<HeroActionClick>().init(heroHolder, i);
			// The card type is the loop index cast to CardType, so holders 0, 1 and 2 follow the
			// enum order that the power setters rely on.
			heroActions.Add(new ActionsItem(heroHolder, (MiniGameSystem.CardType)i, heroLbl));
			enemyActions.Add(new ActionsItem(enemyHolder, (MiniGameSystem.CardType)i, enemyLbl));

		}
		sh = heroActions[0].itemRef.GetComponent<BoxCollider>().size.y;
		sh = Camera.main.ScreenToWorldPoint(new Vector3(0, sh, 0)).y;
		sh = 1;

		return this;
	}

	public void setHeroPowers(int stonePower, int scissorsPower, int paperPower) {
		heroActions[0].lbl.text = stonePower.ToString();
		heroActions[1].lbl.text = scissorsPower.ToString();
		heroActions[2].lbl.text = paperPower.ToString();
	}

	public void setEnemyPowers(int stonePower, int scissorsPower, int paperPower) {
		enemyActions[0].lbl.text = stonePower.ToString();
		enemyActions[1].lbl.text = scissorsPower.ToString();
		enemyActions[2].lbl.text = paperPower.ToString();
	}
}
