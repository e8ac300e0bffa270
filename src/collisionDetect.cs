/*
 * Two static collision flags that persist across scene loads until something resets them.
 */
using UnityEngine;

public class collisionDetect : MonoBehaviour
{
	public static bool isWaterDetected;
	public static bool environment_collision;
}
