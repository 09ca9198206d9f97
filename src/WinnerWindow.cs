/*
 * End-of-game window: the close button hides it and the restart button calls GameSystem to
 * restart.
 */
using UnityEngine;

public class WinnerWindow : AbstractWindow {

	public static WinnerWindow create(GameObject winnerHolder) {
		return winnerHolder.AddComponent<WinnerWindow>().init();
	}

	WinnerWindow init() {
		AUtils.setButtonCallback(gameObject, "winnerCloseBtnImg", "hide");
		// Buttons call their handlers by method name, so "hide" and "restart" must stay public.
		AUtils.setButtonCallback(gameObject, "winnerRestartBtn", "restart");

		base.init();

		return this;
	}

	public override void updateView() {
	}

	public void restart() {
		AUtils.print("restart");
		GameSystem.getIns().restart();
	}
}
