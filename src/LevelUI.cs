/*
 * Scene-level UI hub built on NGUI and DOTween. init registers this component as the shared
 * instance, and processUI looks up anchors and holders by name, creates each bar and window
 * through its create factory, and wires header buttons to the show methods below. Other code
 * reaches the parts through the read-only properties. It also flies food icons into the inventory
 * and fades a dimming overlay while turning the UI camera's input off or on.
 */
using UnityEngine;
using DG.Tweening;

public class LevelUI : MonoBehaviour {

    /// <summary>
    /// NGUI camera whose eventReceiverMask is switched by disableUI and enableUI.
    /// </summary>
    private UICamera levelUICamera;

    private Inventory inventory;
    private Basket basket;
    private HeroBar heroBar;
    private EarnBar earnBar;
    private EvolutionBar evolutionBar;
    
    private PediaWindow pediaWindow;
    private DevoWindow devoWindow;
    private DetailHeroWindow detailHeroWindow;
    private RewardWindow rewardWindow;
    private ShopWindow shopWindow;
    private EvoStarWindow evoStarWindow;
    private WinnerWindow winnerWindow;
    private OptionsWindow optionsWindow;

    private UISprite blackScreen;

    private GameObject devoBtn;
    private GameObject miniGamesBtn;

    private GameObject leafMoveUiPrefab;

    /// <summary>
    /// Target colors for the overlay: black at 70% alpha when shown, fully transparent when hidden.
    /// </summary>
    private Color showColor = new Color(0, 0, 0, 0.7f);
    private Color hideColor = new Color(0, 0, 0, 0);

    public LevelUI() {

    }

    private static LevelUI ins = null;
    /// <summary>
    /// Returns the instance registered by init; before init it constructs one with new, whose
    /// fields stay unset because processUI has not run on it.
    /// </summary>
    public static LevelUI getIns() {
        if(ins == null)
            ins = new LevelUI();

        return ins;

    }

    /// <summary>
    /// Must run before other scripts use getIns, since it both registers this object and builds
    /// every UI part; returns this so calls can be chained.
    /// </summary>
    public LevelUI init() {
        ins = this;

        processUI();

        return this;
    }

    public void processUI() {

        AUtils.print("processIU BEGIN");

        // Throws NullReferenceException if no active object carries the LevelUICamera tag.
        levelUICamera = GameObject.FindGameObjectWithTag("LevelUICamera").GetComponent<UICamera>();

        // GameObject.Find only sees active objects, so every anchor and holder named here must be
        // active in the scene when this runs, or the lookup returns null.
        GameObject inventoryAnchor = GameObject.Find("inventoryBarAnchor");
        GameObject basketAnchor = GameObject.Find("basketAnchor");
        GameObject heroBarAnchor = GameObject.Find("heroBarAnchor");
        GameObject earnBarAnchor = GameObject.Find("earnBarAnchor");
        GameObject evolutionBarAnchor = GameObject.Find("evolutionBarAnchor");

        GameObject pPediaHolder     = GameObject.Find("pPediaHolder");
        GameObject pDevoHolder      = GameObject.Find("pDevoHolder");
        GameObject pDetailHolder    = GameObject.Find("pDetailHolder");
        GameObject pRewardHolder    = GameObject.Find("pRewardHolder");
        GameObject pShopHolder      = GameObject.Find("pShopHolder");
        GameObject pEvoStarHolder   = GameObject.Find("pEvoStarHolder");
        GameObject pWinnerHolder    = GameObject.Find("pWinnerHolder");
        GameObject pOptionsHolder   = GameObject.Find("pOptionsHolder");

        this.pediaWindow        = PediaWindow.create(pPediaHolder);
        this.blackScreen        = GameObject.Find("blackScreen").GetComponent<UISprite>();

        this.leafMoveUiPrefab   = GameObject.Find("leafMoveUiPrefab");


        this.inventory          = Inventory.create(inventoryAnchor);
        this.basket             = Basket.create(basketAnchor);
        this.heroBar            = HeroBar.create(heroBarAnchor);
        this.earnBar            = EarnBar.create(earnBarAnchor);
        this.evolutionBar       = EvolutionBar.create(evolutionBarAnchor);

        this.devoWindow         = DevoWindow.create(pDevoHolder);
        this.detailHeroWindow   = DetailHeroWindow.create(pDetailHolder);
        this.rewardWindow       = RewardWindow.create(pRewardHolder);
        this.shopWindow         = ShopWindow.create(pShopHolder);
        this.evoStarWindow      = EvoStarWindow.create(pEvoStarHolder);
        this.winnerWindow        = WinnerWindow.create(pWinnerHolder);
        this.optionsWindow       = OptionsWindow.create(pOptionsHolder);

        // The last argument names a method of this class to run on click, so renaming showSeller,
        // showChanger, showOptionsWindow, showPediaWindow or showDevoWindow means changing the
        // string too.
        AUtils.setButtonCallback(gameObject, "earnBarGemBtn", "showSeller");
        AUtils.setButtonCallback(gameObject, "earnBarStarBtn", "showChanger");

        AUtils.setButtonCallback(gameObject, "settingsBtn", "showOptionsWindow");
        AUtils.setButtonCallback(gameObject, "pediaBtn", "showPediaWindow");
        // The returned button object is kept for the DevoBtn property.
        this.devoBtn = AUtils.setButtonCallback(gameObject, "devoBtn", "showDevoWindow");

        // Only looked up here; its click target is set later by setMiniGameCallback.
        this.miniGamesBtn = GameObject.Find("miniGamesBtn");

        AUtils.print("processIU END");

    }

    public void showUpgrade() {
        this.shopWindow.showUpgrade();

    }

    public void showChanger() {
        this.shopWindow.showChanger();
    }

    public void showSeller() {
        this.shopWindow.showSeller();
    }

    public void showOptionsWindow() {
        this.optionsWindow.show();
    }

    public void showPediaWindow() {
        this.pediaWindow.show();
    }

    public void showDevoWindow() {
        this.devoWindow.show();
    }

    /// <summary>
    /// Routes the mini-games button to a method named funcName on target.
    /// </summary>
    public void setMiniGameCallback(GameObject target, string funcName) {
        AUtils.setButtonCallback(target, "miniGamesBtn", funcName);
    }

    // GETTERS AND SETTERS

    public Inventory Inventory {
        get {
            return this.inventory;
        }
    }

    public Basket Basket {
        get {
            return this.basket;
        }
    }

    public HeroBar HeroBar {
        get {
            return this.heroBar;
        }
    }

    public EarnBar EarnBar {
        get {
            return this.earnBar;
        }
    }

    public EvolutionBar EvolutionBar {
        get {
            return this.evolutionBar;
        }
    }

    public PediaWindow PediaWindow {
        get {
            return this.pediaWindow;
        }
    }

    public DevoWindow DevoWindow {
        get {
            return this.devoWindow;
        }
    }

    public DetailHeroWindow DetailHeroWindow {
        get {
            return this.detailHeroWindow;
        }
    }

    public RewardWindow RewardWindow {
        get {
            return this.rewardWindow;
        }
    }

    public ShopWindow ShopWindow {
        get {
            return this.shopWindow;
        }
    }

    public EvoStarWindow EvoStarWindow {
        get {
            return this.evoStarWindow;
        }
    }

    public WinnerWindow WinnerWindow {
        get {
            return this.winnerWindow;
        }
    }

    public OptionsWindow OptionsWindow {
        get {
            return this.optionsWindow;
        }
    }

    public GameObject DevoBtn {
        get {
            return this.devoBtn;
        }
    }

    public GameObject MiniGamesBtn {
        get {
            return this.miniGamesBtn;
        }
    }

    /// <summary>
    /// Flies a food icon from the basket to its inventory slot, removes the icon, then bounces the
    /// slot up 50 units and back to the local y it had before it moved.
    /// </summary>
    public void animateFoodToInventory(Food.FOOD_TYPE type) {
        GameObject objMoveLeaf = NGUITools.AddChild(this.gameObject, this.leafMoveUiPrefab);
        objMoveLeaf.transform.SetParent(this.transform);

        UISprite spr = objMoveLeaf.GetComponent<UISprite>();
        // Any type other than MEAT or LEAF shows the "shit" sprite.
        switch (type) {
            case Food.FOOD_TYPE.MEAT:
                spr.spriteName = "meet";
                break;
            case Food.FOOD_TYPE.LEAF:
                spr.spriteName = "leaf";
                break;
            default:
                spr.spriteName = "shit";
                break;
        }
        
        objMoveLeaf.transform.localScale = this.leafMoveUiPrefab.transform.localScale;
        // The icon starts at the basket image's world position, and DOMove works in world space,
        // so the two parents' local coordinates don't matter.
        objMoveLeaf.transform.position = this.basket.getBasketImg().transform.position;

        GameObject inventoryItem = this.inventory.getInventoryItemByType(type).itemRef;
        // The slot's resting local position is saved before any tween, so the bounce returns to
        // it.
        Vector3 inventoryLast = inventoryItem.transform.localPosition;

        Sequence seq = DOTween.Sequence();
        seq.Append(objMoveLeaf.transform.DOMove(inventoryItem.transform.position, 0.5f, false));
        seq.AppendCallback( () => {
            Destroy(objMoveLeaf);
        });
        // The +50 target is computed while the sequence is built, from the same starting y; the
        // whole sequence lasts 0.5 + 0.1 + 0.1 = 0.7 seconds.
        seq.Append(inventoryItem.transform.DOLocalMoveY(inventoryItem.transform.localPosition.y + 50, 0.1f, false));
        seq.Append(inventoryItem.transform.DOLocalMoveY(inventoryLast.y, 0.1f, false));

    }

    public void showBlack() {
        // Fades the overlay in over 0.5 seconds; input is disabled at once, not after the fade.
        DOTween.To(() => blackScreen.color, x => blackScreen.color = x, showColor, 0.5f);
        this.disableUI();
    }

    public void hideBlack() {
        DOTween.To(() => blackScreen.color, x => blackScreen.color = x, hideColor, 0.5f);
        this.enableUI();
    }

    public void disableUI() {
        // A zero mask means the camera sends events to no layer, so the level UI ignores all
        // clicks.
        this.levelUICamera.eventReceiverMask.value = 0;
    }

    public void enableUI() {
        // NameToLayer gives a layer index; the mask takes that layer's bit.
        this.levelUICamera.eventReceiverMask.value = 1 << LayerMask.NameToLayer("UiMain");
    }

}
