/*
 * Window that lists reward amounts by RewardType. init wires the OK button to hide and indexes the
 * sprites and labels under "rewardElements" by their names. It then starts looping bob tweens on
 * five reward icons. The show overloads fill the labels and title before calling the base show.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class RewardWindow : AbstractWindow {


	UILabel rewardTitle;
	Dictionary<RewardType, UILabel> rewardLbls = new Dictionary<RewardType, UILabel>();
	Dictionary<RewardType, UISprite> rewardSprs = new Dictionary<RewardType, UISprite>();

	public static RewardWindow create(GameObject rewardHolder) {
		return rewardHolder.AddComponent<RewardWindow>().init();
	}

	RewardWindow init() {
		AUtils.setButtonCallback(gameObject, "rewardOkBtn", "hide");

		rewardTitle = GameObject.Find("rewardTitle").GetComponent<UILabel>();

		Transform rewardElementsHolder = GameObject.Find("rewardElements").transform;
		UISprite[] _rewardSprs = rewardElementsHolder.GetComponentsInChildren<UISprite>();
		UILabel[] _rewardLbls = rewardElementsHolder.GetComponentsInChildren<UILabel>();
		foreach (UISprite sprite in _rewardSprs) {
			// Drops the last three characters of the object name and parses the rest as a
			// RewardType, so a name of length n keeps its first n-3 characters. A leftover that
			// matches no enum member throws. If two sprites map to the same type, the later one
			// wins.
			RewardType type = (RewardType)System.Enum.Parse(typeof(RewardType), sprite.name.Substring(0, sprite.name.Length-3));
			rewardSprs[type] = sprite;
		}
		foreach (UILabel lbl in _rewardLbls) {
			RewardType type = (RewardType)System.Enum.Parse(typeof(RewardType), lbl.name.Substring(0, lbl.name.Length-3));
			rewardLbls[type] = lbl;
		}

		animateSprs();

		base.init();

		return this;
	}

	public void animateSprs() {

		// All five types must have a sprite, or the lookup throws KeyNotFoundException.
		List<GameObject> upSprites = new List<GameObject>() {rewardSprs[RewardType.MEAT].gameObject, rewardSprs[RewardType.SHIT].gameObject, rewardSprs[RewardType.GEM].gameObject};
		List<GameObject> downSprites = new List<GameObject>() {rewardSprs[RewardType.LEAF].gameObject, rewardSprs[RewardType.STAR].gameObject};

		float offsetY = 10f;
		float time = 0.5f;
		foreach (GameObject sprite in upSprites) {
			float initPos = sprite.transform.localPosition.y;
			// For example, a sprite at y 0 first drops to -10, rises to +10 in 0.5 s, falls to -10
			// and repeats. The second group uses 0.6 s per leg, so the two groups drift out of
			// phase.
			sprite.transform.localPosition -= new Vector3(0, offsetY, 0);
			DG.Tweening.Sequence mySeq = DG.Tweening.DOTween.Sequence();
			mySeq.Append(sprite.transform.DOLocalMoveY(initPos + offsetY, time));
			mySeq.Append(sprite.transform.DOLocalMoveY(initPos - offsetY, time));
			mySeq.SetLoops(-1);

		}

		foreach (GameObject sprite in downSprites) {
			float initPos = sprite.transform.localPosition.y;
			sprite.transform.localPosition -= new Vector3(0, offsetY, 0);
			DG.Tweening.Sequence mySeq = DG.Tweening.DOTween.Sequence();
			mySeq.Append(sprite.transform.DOLocalMoveY(initPos + offsetY, time+0.1f));
			mySeq.Append(sprite.transform.DOLocalMoveY(initPos - offsetY, time+0.1f));
			mySeq.SetLoops(-1);
		}

	}

	public override void updateView() {
	}

	public void setReward(RewardType type, int value) {
		rewardLbls[type].text = value.ToString();
	}

	public void setRewards(Dictionary<RewardType, int> rewards) {
		// Resets every label to "0" first, so a type missing from rewards shows zero and not a
		// stale value. A key in rewards that has no label throws.
		foreach (RewardType key in rewardLbls.Keys) {
			rewardLbls[key].text = "0";
		}
		foreach (KeyValuePair<RewardType, int> entry in rewards)
			rewardLbls[entry.Key].text = entry.Value.ToString();
	}
		
	public void show(Dictionary<RewardType, int> rewards) {
		rewardTitle.text = "CHALLENGE REWARD";
		setRewards(rewards);
		show();
	}

	public void show(string text, Dictionary<RewardType, int> rewards) {
		// The title is set after show(rewards), because that call writes the default title.
		show(rewards);
		rewardTitle.text = text;
	}
}
