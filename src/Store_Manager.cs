/*
 * Static values that outlive scene loads: the selected plane index and fixed store amounts, such
 * as the fuel amount InappPurchases grants.
 */
using UnityEngine;

public class Store_Manager : MonoBehaviour
{
	public static int plane_number;
	public static int healthBundle1_amount = 200000;
	public static int healthBundle2_amount = 500000;
	public static int fuel_amount = 11;
}
