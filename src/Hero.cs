/*
 * Drives the hero sprite as a state machine. Update dispatches on state each frame, and each
 * handler builds its DOTween sequence only while the sequence field is null, so a running
 * animation is not restarted. The sequence's final callback clears the field and picks the next
 * state. The cycle runs from MOVE to IDLE, then from IDLE to MOVE or MOVE_TO_FOOD once the timer
 * runs out, then MOVE_TO_FOOD to EAT, and EAT to IDLE or EVOLUTION. EVOLUTION returns to IDLE and
 * calls GameSystem.evolve.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class Hero : MonoBehaviour {
    public STATE state;
    public Food targetFood = null;

    private SpriteRenderer ren;

    //idle
    private Sequence idleSeq;
    /// <summary>
    /// onIdle checks for food once every timerMax seconds, counting timer down by frame time.
    /// </summary>
    public float timerMax = 1.0f;
    public float timer = 1.0f;

    //move
    private Sequence moveSeq;
    public bool moveDone = true;

    //eat
    private Sequence eatSeq;

    //moveToFood
    private Sequence moveToFoodSeq;

    //evolution
    private Sequence evolutionSeq;

    public enum STATE {
        IDLE,
        EAT,
        MOVE,
        MOVE_TO_FOOD,
        EVOLUTION
    };

    /// <summary>
    /// Adds the component to the given object itself and sets ren, which Update uses from the first
    /// frame.
    /// </summary>
    public static Hero create(GameObject prefab) {
        return prefab.AddComponent<Hero>().init();
    }

    public Hero init() {
        this.ren = GetComponent<SpriteRenderer>();
        return this;
    }

	/// <summary>
	/// Starts in MOVE with no sequence running.
	/// </summary>
	private void Start () {
        this.moveDone = true;
        this.state = Hero.STATE.MOVE;
    }

    private void onIdle(float dt) {
        this.timer -= dt;
        if(this.idleSeq == null) {
            Sequence s = DOTween.Sequence();
            s.Append(transform.DOScale(new Vector3(1f, 1.1f, 1), 0.5f));
            s.Append(transform.DOScale(new Vector3(1f, 1f, 1), 0.5f));
            s.AppendCallback(() => {
                this.idleSeq = null;
            });
            this.idleSeq = s;
        }

        if(this.timer <= 0) {
            this.timer = this.timerMax;
            this.targetFood = checkForFood();
            if(this.targetFood != null) {
                this.state = Hero.STATE.MOVE_TO_FOOD;
            } else {
                this.state = Hero.STATE.MOVE;
            }
        }
    }

    /// <summary>
    /// Each axis gets a random offset from -1.00 to 0.99, clamped to the screen bounds less a
    /// margin. For example, at x 2.8 with an offset of 0.5 and a maxWidth of 3.0, the hero stops at
    /// 3.0. The sprite faces right for a positive offset, and timeDiv divides every duration, so a
    /// value of 2 would halve them.
    /// </summary>
    private void onMove(float dt) {
        if(this.moveSeq == null) {
            float maxWidth = AUtils.getWorldScreenSize().x - 0.5f;
            float maxHeight = AUtils.getWorldScreenSize().y - 1f;
            int range = 100;
            float valX = AUtils.randInt(-range, range) / 100f;
            float valY = AUtils.randInt(-range, range) / 100f;
            //flip
            this.setFlip(valX > 0);

            float posX = this.transform.localPosition.x + valX;
            float posY = this.transform.localPosition.y + valY;

            posX = Mathf.Clamp(posX, -maxWidth, maxWidth);
            posY = Mathf.Clamp(posY, -maxHeight, maxHeight);

            float timeDiv = 1f;

            Sequence s = DOTween.Sequence();
            s.Append(transform.DOLocalMove(new Vector3(posX, posY, 1), 0.5f / timeDiv).SetEase(Ease.InOutCirc));
            s.Insert(0f, transform.DOScale(new Vector3(1f, 1.2f, 1), 0.25f / timeDiv));
            s.Insert(0.25f / timeDiv, transform.DOScale(new Vector3(1f, 1f, 1), 0.25f / timeDiv));
            s.AppendCallback(() => {
                this.state = Hero.STATE.IDLE;
                this.moveSeq = null;
            });
            this.moveSeq = s;
        }
    }

    /// <summary>
    /// When eat() returns false the state stays EAT, so the next frame starts another chew, and
    /// this repeats until eat() succeeds. On success IDLE is set first, then replaced by EVOLUTION
    /// when HeroBar.addFood returns true.
    /// </summary>
    private void onEat(float dt) {
        if(this.eatSeq == null) {
            Sequence s = DOTween.Sequence();
            s.Append(transform.DOScale(new Vector3(1.2f, 0.8f, 1), 0.25f));
            s.Append(transform.DOScale(new Vector3(1f, 1f, 1), 0.25f));
            s.AppendCallback(() => {
                bool res = this.targetFood.eat();
                if(res) {
                    this.state = Hero.STATE.IDLE;
                    bool evolveRes = HeroBar.getIns().addFood(this.targetFood.getType(), 1);
                    if(evolveRes) {
                        this.state = Hero.STATE.EVOLUTION;
                    }
                    this.targetFood = null;

                    this.eatSeq = null;
                } else {
                    Sounds.getIns().playSound(Sounds.TYPE.EAT);
                    this.eatSeq = null;
                }
            });
            this.eatSeq = s;
        }
    }

    /// <summary>
    /// The target's position is read once, when the sequence is built, and the hero reaches it in
    /// one second.
    /// </summary>
    private void onMoveToFood(float dt) {
        if(this.moveToFoodSeq == null) {

            this.setFlip(this.transform.position.x < this.targetFood.transform.position.x);

            Sequence s = DOTween.Sequence();
            s.Append(transform.DOLocalMove(new Vector3(targetFood.transform.localPosition.x, targetFood.transform.localPosition.y, 1), 1f));
            s.Insert(0f, transform.DOScale(new Vector3(1f, 1.2f, 1), 0.5f));
            s.Insert(0.5f, transform.DOScale(new Vector3(1f, 1f, 1), 0.5f));
            s.AppendCallback(() => {
                this.moveToFoodSeq = null;
                this.state = Hero.STATE.EAT;
            });
            this.moveToFoodSeq = s;
        }
    }

    /// <summary>
    /// Walks to the centre in 0.5 s, then does three rounds of X and Y squash at 0.4 s each, 1.7 s
    /// in all. evolve is called only after the state is back to IDLE.
    /// </summary>
    private void onEvolution(float dt) {
        if(this.evolutionSeq == null) {
            Sequence s = DOTween.Sequence();
            s.Append(transform.DOLocalMove(new Vector3(0, 0, 1), 0.5f));
            s.Append(transform.DOScaleX(0.5f, 0.1f));
            s.Append(transform.DOScaleX(1f, 0.1f));
            s.Append(transform.DOScaleY(0.5f, 0.1f));
            s.Append(transform.DOScaleY(1f, 0.1f));

            s.Append(transform.DOScaleX(0.5f, 0.1f));
            s.Append(transform.DOScaleX(1f, 0.1f));
            s.Append(transform.DOScaleY(0.5f, 0.1f));
            s.Append(transform.DOScaleY(1f, 0.1f));

            s.Append(transform.DOScaleX(0.5f, 0.1f));
            s.Append(transform.DOScaleX(1f, 0.1f));
            s.Append(transform.DOScaleY(0.5f, 0.1f));
            s.Append(transform.DOScaleY(1f, 0.1f));
            s.AppendCallback(() => {
                this.state = Hero.STATE.IDLE;
                GameSystem.getIns().evolve();
                this.evolutionSeq = null;
            });
            this.evolutionSeq = s;
        }
    }

	/// <summary>
	/// Sprites lower on screen draw in front: y -0.1 gives (100 - 0) * 100 = 10000, while y 0.9
	/// gives 9900.
	/// </summary>
	private void Update () {
        ren.sortingOrder = (int)((100f - (transform.position.y + 0.1f)) * 100f);
        float dt = Time.deltaTime;
        switch(this.state) {
            case Hero.STATE.IDLE:
                this.onIdle(dt);
                break;
            case Hero.STATE.MOVE:
                this.onMove(dt);
                break;
            case Hero.STATE.EAT:
                this.onEat(dt);
                break;
            case Hero.STATE.MOVE_TO_FOOD:
                this.onMoveToFood(dt);
                break;
            case Hero.STATE.EVOLUTION:
                this.onEvolution(dt);
                break;
        }
    }

    /// <summary>
    /// Only one random item is tried. If it is moving the result is null, and the hero wanders
    /// until the next idle check.
    /// </summary>
    private Food checkForFood() {
        List<Food> items = Food.getFoodItems();
        int ln = items.Count;
        if(ln == 0) {
            return null;
        }
        // The upper bound is exclusive, so any of the ln items can be picked.
        int rnd = AUtils.randInt(0, ln);
        Food item = items[rnd];
        return item.isMoving() ? null : item;
    }

    private void setFlip(bool flag) {
        this.ren.flipX = flag;
    }

    /// <summary>
    /// Throws through GameSystem.getSprite if no sprite has this name.
    /// </summary>
    public void changeWithName(string spriteName) {
        ren.sprite = GameSystem.getSprite(spriteName);
    }
}
