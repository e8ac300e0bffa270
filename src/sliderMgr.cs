/*
 * Shows the loading slider, then loads the scene with the given index.
 */
using UnityEngine;

public class sliderMgr : MonoBehaviour
{
	public GameObject loading_slider;

	public void enableSlider(int level)
	{
		loading_slider.SetActive(true);
		Application.LoadLevel(level);
	}
}
