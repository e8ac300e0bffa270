/*
 * Buys a product through AppStore and grants the matching reward through Game_Manager.instance
 * only when the purchase succeeds. Awake publishes the instance. A product id with no case is
 * still bought but grants nothing.
 */
using UnityEngine;

public class InappPurchases : MonoBehaviour
{
	public static InappPurchases instance;

	void Awake()
	{
		instance = this;
	}
	public void OtherPurchase(string productId)
	{
		if (!AppStore.Purchase(productId))
		{
			return;
		}
		switch (productId)
		{
		case "buy_cash_1":
			Game_Manager.instance.inap_player_Health_granted();
			break;
		case "buy_cash_2":
			Game_Manager.instance.inap_player_Health_granted2();
			break;
		case "buy_fuel":
			Game_Manager.instance.bonus_fuel_granted(Store_Manager.fuel_amount);
			break;
		}
	}
}
