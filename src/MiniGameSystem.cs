/*
 * Awake takes the current hero and an enemy of the same evolution stage from HeroSystem, starts
 * each side's running HP at its maximum, fills the action, hero and enemy widgets, and hides the
 * bang and the loading screen. checkResultForTypes settles one round: it lowers one side's HP,
 * adds a random food and, on a hero win, plays a collect sound, then either ends the game or sets
 * canHandle again for the next card. win and lose set isEnd, count the game on the hero and hand
 * scene0 to the loading screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// The card battle of the scene "miniGame": the current form fights an open form of its stage with
/// stone, scissors and paper cards until one side has no HP left. Rewards are collected in
/// HeroSystem and paid back on the farm.
/// </summary>
public class MiniGameSystem : MonoBehaviour {

    /// <summary>
    /// The order of setHeroPowers and of the card holders 0..2.
    /// </summary>
    public enum CardType {
        STONE,
        SCISSORS,
        PAPER
    }

    /// <summary>
    /// False while a round plays, so a card can't be played twice.
    /// </summary>
    public static bool canHandle = true;
    /// <summary>
    /// Set by win and lose and reset in Awake; as a static it keeps its value across scene loads,
    /// so it has to be cleared there.
    /// </summary>
    public static bool isEnd = false;

    /// <summary>
    /// Set in Awake, so getIns gives null until a MiniGameSystem has woken.
    /// </summary>
    private static MiniGameSystem ins = null;

    /// <summary>
    /// Seconds before a won game goes back to the farm.
    /// </summary>
    private float WIN_DELAY = 2f;
    /// <summary>
    /// Seconds the bang stays visible after each showBang.
    /// </summary>
    private float BANG_TIME = 0.3f;

    private HeroItem hero;
    private HeroItem enemy;
    /// <summary>
    /// Running HP, starting at the side's maximum and clamped at 0; the info widgets show it
    /// against getHpValue().
    /// </summary>
    private int heroHp;
    private int enemyHp;

    private MiniGameHeroBehavior heroBehavior;
    private MiniGameHeroBehavior enemyBehavior;
    private MiniGameLoadingScreen loadingScreen;
    private GameObject bang;

    public static MiniGameSystem getIns() {
        return ins;
    }

    public static void load() {
        SceneManager.LoadScene("miniGame");
    }

    private void Awake() {
        ins = this;
        Sounds.reinit();
        // These statics outlive the previous battle, which may have left canHandle false and isEnd
        // true.
        canHandle = true;
        isEnd = false;

        this.hero = HeroSystem.getIns().getCurrentItem();
        // The enemy is a form of the same evolution stage as the hero.
        this.enemy = HeroSystem.getIns().getHeroFromEvoStage(this.hero.getEvolutionStage());
        this.heroHp = this.hero.getHpValue();
        this.enemyHp = this.enemy.getHpValue();

        ActionsWidget actions = gameObject.AddComponent<ActionsWidget>().init();
        actions.setHeroPowers(this.hero.getStonePowerValue(), this.hero.getScissorsPowerValue(), this.hero.getPaperPowerValue());
        actions.setEnemyPowers(this.enemy.getStonePowerValue(), this.enemy.getScissorsPowerValue(), this.enemy.getPaperPowerValue());

        HeroInfoWidget heroInfo = gameObject.AddComponent<HeroInfoWidget>().init();
        heroInfo.setName(this.hero.getRealName());
        heroInfo.setHpValue(this.heroHp, this.hero.getHpValue());
        // The reward labels start from the totals HeroSystem already holds, not from zero.
        foreach (KeyValuePair<RewardType, int> reward in HeroSystem.getIns().getCollectedRewards()) {
            heroInfo.setReward(reward.Key, reward.Value);
        }

        EnemyInfoWidget enemyInfo = gameObject.AddComponent<EnemyInfoWidget>().init();
        enemyInfo.setName(this.enemy.getRealName());
        enemyInfo.setHpValue(this.enemyHp, this.enemy.getHpValue());

        this.heroBehavior = createFighter("miniGameHero", this.hero);
        this.enemyBehavior = createFighter("miniGameEnemy", this.enemy);

        this.bang = GameObject.Find("bang");
        // GameObject.Find returns only active objects, so the bang is looked up first and
        // deactivated afterwards.
        this.bang.SetActive(false);

        this.loadingScreen = GameObject.Find("loadingScreen").AddComponent<MiniGameLoadingScreen>().init();
        this.loadingScreen.hide();
    }

    private MiniGameHeroBehavior createFighter(string objName, HeroItem item) {
        GameObject obj = GameObject.Find(objName);
        // The fighter object must already carry a SpriteRenderer; only its sprite is replaced.
        obj.GetComponent<SpriteRenderer>().sprite = GameSystem.getSprite(item.getHeroSpriteName());
        return obj.AddComponent<MiniGameHeroBehavior>().init();
    }

    public void showBang(Vector3 position) {
        this.bang.transform.position = position;
        this.bang.SetActive(true);
        Sounds.getIns().playSound(Sounds.TYPE.KICK);

        // The hide runs BANG_TIME seconds later; a second showBang within that time moves the bang
        // and queues another hide, while the first hide still fires on schedule.
        Sequence s = DOTween.Sequence();
        s.AppendInterval(BANG_TIME);
        s.AppendCallback(() => this.bang.SetActive(false));
    }

    /// <summary>
    /// Stone beats scissors, scissors beat paper and paper beats stone: the winner's power for its
    /// card comes off the loser's HP. The same card on both sides changes nothing.
    /// </summary>
    public void checkResultForTypes(CardType heroCard, CardType enemyCard) {
        if (beats(heroCard, enemyCard)) {
            int power = getPower(this.hero, heroCard);
            // Clamped so the end check below can test for exactly 0: HP 3 minus power 5 gives 0,
            // not -2.
            this.enemyHp = Mathf.Max(this.enemyHp - power, 0);
            EnemyInfoWidget.getIns().setHpValue(this.enemyHp, this.enemy.getHpValue());

            List<RewardType> foods = new List<RewardType>() { RewardType.MEAT, RewardType.LEAF, RewardType.SHIT };
            // randInt's max is exclusive, so 0..2 picks meat, leaf or shit; the amount equals the
            // damage dealt, so a stone win with power 4 adds 4 of one food.
            collect(foods[AUtils.randInt(0, foods.Count)], power);
            Sounds.getIns().playRandomCollect();
        } else if (beats(enemyCard, heroCard)) {
            this.heroHp = Mathf.Max(this.heroHp - getPower(this.enemy, enemyCard), 0);
            HeroInfoWidget.getIns().setHpValue(this.heroHp, this.hero.getHpValue());
        }

        // Only one side loses HP in a round, so both can't reach 0 in the same call.
        if (this.enemyHp == 0) {
            win();
        } else if (this.heroHp == 0) {
            lose();
        } else {
            // The next card is unlocked only while the game goes on; after win or lose, input
            // stays blocked.
            canHandle = true;
        }
    }

    private static bool beats(CardType card, CardType other) {
        // Cards are ordered STONE 0, SCISSORS 1, PAPER 2, and a card beats the one after it,
        // wrapping round: STONE against SCISSORS gives (1-0+3)%3 = 1, true; PAPER against STONE
        // gives (0-2+3)%3 = 1, true; equal cards give 0.
        return ((int)other - (int)card + 3) % 3 == 1;
    }

    private static int getPower(HeroItem item, CardType card) {
        switch (card) {
            case CardType.STONE:    return item.getStonePowerValue();
            case CardType.SCISSORS: return item.getScissorsPowerValue();
            // PAPER, and any other value, takes the paper power.
            default:                return item.getPaperPowerValue();
        }
    }

    private void collect(RewardType type, int value) {
        HeroSystem.getIns().addCollectedReward(type, value);
        // The total is read back from HeroSystem, so the label shows the running sum rather than
        // just this gain.
        HeroInfoWidget.getIns().setReward(type, HeroSystem.getIns().getCollectedRewards()[type]);
    }

    private void win() {
        isEnd = true;
        // A win adds one gem and one star on top of the food; lose adds neither.
        collect(RewardType.GEM, 1);
        collect(RewardType.STAR, 1);
        this.hero.incWinCnt();
        // Both outcomes count a game, but only a win counts a win.
        this.hero.incGamesCnt();
        // The loser's idle action stops: the enemy's here, the hero's in lose.
        this.enemyBehavior.removeIdleAction();
        Sounds.getIns().playSound(Sounds.TYPE.WIN);
        // scene0 loads after WIN_DELAY seconds; lose shows the game-over screen instead.
        this.loadingScreen.showWithLoadScene("scene0", WIN_DELAY);
    }

    private void lose() {
        isEnd = true;
        this.hero.incGamesCnt();
        this.heroBehavior.removeIdleAction();
        Sounds.getIns().playSound(Sounds.TYPE.LOSE);
        this.loadingScreen.showGameOverWithLoadScene("scene0");
    }
}
