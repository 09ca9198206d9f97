/*
 * A settings window with music and sound toggles, a restart button shown only in debug builds, and
 * buttons for Facebook login and for rating the app. init sets each checkbox from the stored
 * GameInfo flag before it attaches that checkbox's handler. Each handler then updates the ON/OFF
 * label, applies the state through Sounds and logs an analytics event.
 */
using UnityEngine;

public class OptionsWindow : AbstractWindow {

	private UILabel checkLabelMusic;
	private UILabel checkLabelSound;

	public OptionsWindow() {
	}

	public static OptionsWindow create(GameObject optionsHolder) {
		return optionsHolder.AddComponent<OptionsWindow>().init();
	}

	private OptionsWindow init() {
		Transform tr = transform.Find("pOptions");
		// The close button is looked up under this object, while every other control sits under
		// the pOptions child.
		AUtils.setButtonCallback(this.gameObject, transform.FindChild("optionsCloseBtnImg"), "hide");

		UICheckbox checkbox = tr.FindChild("optionsMusicCheckbox").GetComponent<UICheckbox>();
		// GameInfo.get returns an object, and the cast to bool throws if the stored value is not a
		// boolean.
		checkbox.isChecked = (bool)GameInfo.get(GameInfo.TYPE.MUSIC);
		checkLabelMusic = checkbox.transform.FindChild("CheckLabel").GetComponent<UILabel>();
		checkLabelMusic.text = checkbox.isChecked ? "ON" : "OFF";
		checkbox.onStateChange = onMusicChanged;


		checkbox = tr.FindChild("optionsSoundCheckbox").GetComponent<UICheckbox>();
		checkbox.isChecked = (bool)GameInfo.get(GameInfo.TYPE.SOUND);
		checkLabelSound = checkbox.transform.FindChild("CheckLabel").GetComponent<UILabel>();
		checkLabelSound.text = checkbox.isChecked ? "ON" : "OFF";
		checkbox.onStateChange = onSoundChanged;
	
		Transform restart = tr.FindChild("optionsRestartBtn");
		AUtils.setButtonCallback(this.gameObject, restart, "restart");

		AUtils.setButtonCallback(this.gameObject, tr.FindChild("optionsFacebookBtn"), "facebookLogin");
		AUtils.setButtonCallback(this.gameObject, tr.FindChild("optionsRateBtn"), "rate");

		// Restart is wired first and then hidden unless AUtils.IS_DEBUG is true.
		restart.gameObject.SetActive(AUtils.IS_DEBUG);

		base.init();
		return this;
	}

	public override void updateView() {
	}

	public void onMusicChanged(bool state) {
		checkLabelMusic.text = state ? "ON" : "OFF";
		Sounds.getIns().setMusicState(state);
		AnalyticSystem.logEvent("musicChanged");
	}

	public void onSoundChanged(bool state) {
		checkLabelSound.text = state ? "ON" : "OFF";
		Sounds.getIns().setSoundState(state);
		AnalyticSystem.logEvent("soundChanged");
	}

	public void facebookLogin() {
		SocialController.Instance.Login();
		AnalyticSystem.logEvent("facebookLogin");
	}

	public void restart() {
		AnalyticSystem.logEvent("restart");
		GameSystem.getIns().restart();
	}

	public void rate() {
		AUtils.print("rate");
		AndroidUtils.rate();
		AnalyticSystem.logEvent("rate");
	}

}
