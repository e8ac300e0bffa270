/*
 * callUnity shows a Unity ad only when one is ready, and callMediation only raises ADManager's
 * interstitial flag; both ignore ad_number.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class callUnityad : MonoBehaviour
{
	public static callUnityad instance;

	void Awake()
	{
		instance = this;
	}
	public void callUnity(int ad_number)
	{
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}
	}
	public void callMediation(int ad_number)
	{
		ADManager.showInterstitial = true;
	}
}
