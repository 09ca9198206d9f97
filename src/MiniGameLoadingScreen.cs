/*
 * Drives a loading overlay whose back sprite covers the screen by growing its x scale from 0 to
 * the width stored at init, and uncovers it by shrinking. init must run first, because every tween
 * targets back and initScale. The show variants can run a callback or load a scene once the bar is
 * full.
 */
using UnityEngine;
using DG.Tweening;

public class MiniGameLoadingScreen : MonoBehaviour {

	UISprite back;
	UILabel lbl;

	Vector3 initScale;

	public MiniGameLoadingScreen init() {
		back = GameObject.Find("loadingBack").GetComponent<UISprite>();
		lbl = GameObject.Find("loadingLbl").GetComponent<UILabel>();
		initScale = back.transform.localScale;
		return this;
	}

	public void hide() {
		gameObject.SetActive(true);
		DG.Tweening.Sequence mySeq = DG.Tweening.DOTween.Sequence();
		// If the bar is already full this step just holds it for a second before the half-second
		// shrink; deactivation waits until the shrink ends.
		mySeq.Append(back.transform.DOScaleX(initScale.x, 1f));
		mySeq.Append(back.transform.DOScaleX(0, 0.5f));
		mySeq.AppendCallback(()=> gameObject.SetActive(false));

	}
	public void show() {
		gameObject.SetActive(true);
		back.transform.localScale = new Vector3(0, initScale.y, initScale.z);
		DG.Tweening.Sequence mySeq = DG.Tweening.DOTween.Sequence();
		mySeq.Append(back.transform.DOScaleX(initScale.x, 0.5f));
		// The overlay stays up once the bar reaches full width, until hide() takes it away.
		mySeq.AppendCallback(()=> { });



	}

	public void showWithCallback(DG.Tweening.TweenCallback callback, float delay = 0) {
		DG.Tweening.Sequence mySeq = DG.Tweening.DOTween.Sequence();
		// The overlay is only activated after the delay, so during the wait it stays in whatever
		// state it was in.
		mySeq.AppendInterval(delay);
		mySeq.AppendCallback(()=> 
			{ 
				gameObject.SetActive(true);
				back.transform.localScale = new Vector3(0, initScale.y, initScale.z);
			});
		mySeq.Append(back.transform.DOScaleX(initScale.x, 0.5f));
		// The callback runs only after the bar reaches full width, so a scene load starts behind a
		// covered screen.
		mySeq.AppendCallback(callback);
		mySeq.AppendCallback(()=> { });



	}

	static DG.Tweening.TweenCallback cs;
	public void showWithLoadScene(string sceneName, float delay = 0) {

		showWithCallback(()=> UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName) , delay);

	}

	public void showGameOverWithLoadScene(string sceneName) {
		lbl.text = "Game Over :(";
		// Uses a two-second delay so the game-over text can be read.
		showWithLoadScene(sceneName, 2);
	}
}
