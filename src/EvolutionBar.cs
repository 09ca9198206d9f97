/*
 * Slide-out panel previewing up to three heroes the current one can evolve into, as listed by
 * HeroSystem. Each of three slots has an icon and three small images. A slot shows a question mark
 * for a hidden entry, a mix marker for an entry with a mix value, or else meat, leaf and shit
 * images sized by how much of each the entry needs. A button toggles the panel between its
 * starting x and a shown x derived from the background width.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class EvolutionBar : MonoBehaviour {
    /// <summary>
    /// A sprite name paired with a required amount, for one image in a slot.
    /// </summary>
    public class NameAndValue {
        public string name;
        public int value;

        public NameAndValue (string name, int value) {
            this.name = name;
            this.value = value;
        }
    }

    public class EvolutionItem {
        public GameObject itemRef;

        public UISprite icon;

        /// <summary>
        /// Scale of img0 captured at init; every image in the slot is scaled relative to it.
        /// </summary>
        public Vector3 imgsInitScale;
        public List<UISprite> imgs = new List<UISprite>();

        public void hideAll() {
            foreach(UISprite img in imgs) {
                img.gameObject.SetActive(false);
            }
        }

        public void setHideType () {
            hideAll();

            imgs[0].spriteName = "que";
            imgs[0].gameObject.SetActive(true);
            imgs[0].transform.localScale = imgsInitScale;
        }

        public void setMixType () {
            hideAll();

            imgs[0].spriteName = "mix";
            imgs[0].gameObject.SetActive(true);
            imgs[0].transform.localScale = imgsInitScale;
        }

        public void processImagesInLine(List<NameAndValue> namesAndValues) {
            hideAll();

            // Entries map by index to img0..img2, so namesAndValues must not hold more than three
            // entries.
            for(int i=0; i<namesAndValues.Count; i++) {
                NameAndValue nameAndValue = namesAndValues[i];
                string name = nameAndValue.name;
                int value = nameAndValue.value;
                UISprite img = imgs[i];

                if(nameAndValue.value > 0) {
                    img.spriteName = name;
                    img.gameObject.SetActive(true);
                    // A value of 1 gives a half-size image and more than 1 gives full size; a
                    // value of 0 leaves the image hidden.
                    float size = value > 1 ? 1.0f : 0.5f;
                    img.transform.localScale = imgsInitScale * size;
                }
            }
        }
    }

    static EvolutionBar ins = null;

    GameObject offset;

    private float hideX;
    private float showX;

    List<EvolutionItem> items = new List<EvolutionBar.EvolutionItem>();

    public static EvolutionBar getIns() {
        return ins;
    }
    
    public static EvolutionBar create(GameObject evolutionBarAnchor) {
        return evolutionBarAnchor.AddComponent (typeof(EvolutionBar)).GetComponent<EvolutionBar> ().init ();
    }
    
    public EvolutionBar init () {
        ins = this;
        
        offset = GameObject.Find("evolutionBarOffset");

        UIButtonMessage msg = GameObject.Find("evolutionBarBtn").GetComponent<UIButtonMessage>();
        msg.target = gameObject;
        msg.functionName = "showHide";

        hideX = offset.transform.localPosition.x;
        // The shown x moves right by the background's width minus 120, e.g. a hideX of -300 with
        // width 500 gives a showX of 80.
        showX = hideX + GameObject.Find("evolutionBarBack").transform.localScale.x - 120;

        for (int i = 0; i < 3; i++) {
            var newItem = new EvolutionItem();
            newItem.itemRef = GameObject.Find("evolutionBarItem" + i);
            newItem.icon = newItem.itemRef.transform.FindChild("icon").GetComponent<UISprite>();

            for(int j=0; j<3; j++) {
                newItem.imgs.Add(newItem.itemRef.transform.FindChild("img" + j).GetComponent<UISprite>());
            }

            newItem.imgsInitScale = newItem.imgs[0].transform.localScale;

            items.Add(newItem);
        }

        // HeroSystem must already exist, since the first fill happens here.
        setNewPossibleItems(HeroSystem.getIns().getPossibleNextItems());

        return this;
    }

    public void setNewPossibleItems(List<HeroItem> possibleItems) {
        // Every slot is hidden first, so slots beyond the list length stay off; possibleItems must
        // hold at most three entries.
        for(int i=0; i<3; i++) {
            var item = items[i];
            item.itemRef.SetActive(false);
        }

        for(int i=0; i<possibleItems.Count; i++) {
            HeroItem itemInfo = possibleItems[i];
            var item = items[i];
            item.itemRef.SetActive(true);            

            // Entries that are not open show a placeholder icon instead of their own.
            if(itemInfo.isOpen()) {
                item.icon.spriteName = itemInfo.getIconSpriteName();
            } else {
                item.icon.spriteName = "nothing";
            }

            if(itemInfo.isHidden()) {
                item.setHideType();
            } else if (itemInfo.getMixValue() > 0) {
                item.setMixType();
            } else {
                var list = new List<NameAndValue>();

                // The sprite names are meet, leaf and shit; processImagesInLine maps them in this
                // order to img0..img2.
                list.Add(new NameAndValue("meet", itemInfo.getMeatValue()));
                list.Add(new NameAndValue("leaf", itemInfo.getLeafValue()));
                list.Add(new NameAndValue("shit", itemInfo.getShitValue()));

                item.processImagesInLine(list);
            }
        }
    }

    public void showHide () {
        Sounds.getIns().playSound(Sounds.TYPE.BUTTON);
        
        // A negative local x is taken to mean hidden, so the panel tweens to showX, otherwise back
        // to hideX, each over half a second.
        if(offset.transform.localPosition.x < 0) {
            offset.transform.DOLocalMoveX(showX, 0.5f);
        } else {
            offset.transform.DOLocalMoveX(hideX, 0.5f);
        }
    }
}
