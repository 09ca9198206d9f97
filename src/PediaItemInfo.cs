/*
 * Pedia grid cell that shows a hero's icon, or the "nothing" sprite when the hero is locked, and
 * pulses its scale in an endless DOTween loop while selected.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class PediaItemInfo : MonoBehaviour {
    public String name;
    public UISprite spr;

    private Sequence seq;

    public PediaItemInfo() {

    }

    public void checkOpen(String iconSpriteName, bool state) {

        if (state) {
            this.spr.spriteName = iconSpriteName;
        }
        else {
            this.spr.spriteName = "nothing";

        }

    }

    /// <summary>
    /// Passing false kills any running pulse; passing true starts one only if none is running, so
    /// repeated calls never stack loops. Each cycle scales 150 to 200 and back to 150 over 0.6
    /// seconds, and SetLoops(-1) repeats it forever.
    /// </summary>
    public void setState(bool state) {
        
        if (state == false) {
            if (seq != null) {
                seq.Kill();
                seq = null;
            }

            return;
        }

        if (seq != null)
            return;

        float anim = 50;
        float animDur = 0.3f;
        Vector3 originScale = new Vector3(150, 150, 1);

        seq = DOTween.Sequence();
        seq.Append(this.transform.DOScale(originScale + new Vector3(anim, anim, 0), animDur));
        seq.Append(this.transform.DOScale(originScale, animDur));
        seq.SetLoops(-1);
    }

    public UISprite Sprite {
        get {
            return this.spr;
        }
    }

    public String Name {
        get {
            return this.name;
        }
        set {
            this.name = value;
        }
    }
}
