/*
 * A lazily created single instance sends every purchase through purchase, which logs the outcome
 * and returns AppStore's paid flag. Each public method gives its reward only on true: gems to
 * EarnBar, or an upgrade to Basket.
 */
using UnityEngine;

/// <summary>
/// In-app purchases: each asks the app store for its product and grants it only when paid.
/// </summary>
public class BillingController {
    private static BillingController ins = null;

    public static BillingController getIns() {
        if (ins == null)
            ins = new BillingController();

        return ins;
    }

    public void purchaseGems125() {
        if (purchase("gems125")) {
            EarnBar.getIns().addGemCnt(125);
        }
    }

    public void purchaseGems250() {
        if (purchase("gems250")) {
            EarnBar.getIns().addGemCnt(250);
        }
    }

    public void purchaseBasketSpeed() {
        if (purchase("basket_speed")) {
            Basket.getIns().OnUpgradeSpeedPurchased();
        }
    }

    public void purchaseBasketInventory() {
        if (purchase("basket_inventory")) {
            Basket.getIns().OnUpgradeInventoryPurchased();
        }
    }

    /// <summary>
    /// Every attempt is logged, paid or not, before the result is returned.
    /// </summary>
    private bool purchase(string productId) {
        bool paid = AppStore.purchase(productId);
        AUtils.print("purchase " + productId + ": " + (paid ? "paid" : "not paid"));
        return paid;
    }
}
