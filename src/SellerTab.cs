/*
 * Wires the seller tab's purchase buttons. Each entry in btnsNames needs a child
 * "<name>Holder/btn" and a public method "<name>Callback", so adding a product means adding all
 * three. Every callback starts a purchase through BillingController and logs an analytics event.
 */
using UnityEngine;
using System.Collections.Generic;

public class SellerTab : MonoBehaviour {


	List<string> btnsNames;
	public SellerTab() {

		btnsNames = new List<string>() {
			"buyGems125",
			"buyGems250",
			"buyUpgradeBasketSpeed",
			"buyUpgradeBasketInventory"};

	}

	public void init() {
		foreach (string name in btnsNames) {
			// The callback is looked up by its method name string, so renaming a callback breaks
			// its button.
			AUtils.setButtonCallback(gameObject, transform.FindChild(name + "Holder").FindChild("btn"), name + "Callback");
		}
	}

	public void buyGems125Callback() {
		BillingController.getIns().purchaseGems125();
		AnalyticSystem.logEvent("SelletTab 125 gems");
	}

	public void buyGems250Callback() {
		BillingController.getIns().purchaseGems250();
		AnalyticSystem.logEvent("SelletTab 250 gems");
	}

	public void buyUpgradeBasketInventoryCallback() {
		BillingController.getIns().purchaseBasketInventory();
		AnalyticSystem.logEvent("Basket upgrade inv");
	}
	public void buyUpgradeBasketSpeedCallback() {
		BillingController.getIns().purchaseBasketSpeed();
		AnalyticSystem.logEvent("Basket upgrade speed");
	}
}
