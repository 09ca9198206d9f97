/*
 * Base for modal windows that slide up from below. show hides whichever window opened last,
 * darkens the level behind it, fills the content through the subclass's updateView, and tweens
 * into place; hide reverses this. A static flag tells other code, such as tap handlers, whether a
 * window is up.
 */
using UnityEngine;
using DG.Tweening;

public abstract class AbstractWindow : MonoBehaviour {
    protected Vector3 initPosition = new Vector3(0, 0, 0);

    public void init() {
        isOpen = false;
        gameObject.SetActive(false);
        // Starts five units below its target so that show's tween slides it up into place.
        transform.position = initPosition - new Vector3(0, 5, 0);
    }

    public static bool isOpen = false;

    static AbstractWindow curWindow;

    public void show() {
        if(!gameObject.activeSelf) {
            if(curWindow != null) {
                curWindow.hide();
            }

            isOpen = true;
            LevelUI.getIns().showBlack();

            updateView();
            gameObject.SetActive(true);
            transform.DOMove(initPosition, 0.2f);

            Sounds.getIns().playSound(Sounds.TYPE.OPEN);

            curWindow = this;
        }
    }

    public void hide() {
        if(gameObject.activeSelf) {
            isOpen = false;

            LevelUI.getIns().hideBlack();

            Sequence s = DOTween.Sequence();

            s.Append(transform.DOMoveY(-5, 0.2f));
            s.AppendCallback(()=>gameObject.SetActive(false));

            Sounds.getIns().playSound(Sounds.TYPE.OPEN);
        }
    }

    public abstract void updateView();
}
