/*
 * Holds a static flag that persists across scene loads, and a method that switches this behaviour
 * off.
 */
using UnityEngine;

public class HeliController : MonoBehaviour
{
	public static bool islanded_Success;

	void fuel_end_force()
	{
		enabled = false;
	}
}
