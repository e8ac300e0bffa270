/*
 * Plays the game's sound effects, one AudioSource per effect, reached through the static instance
 * that Awake sets. Each method starts or pauses its own source and nothing else; every source must
 * be assigned before its method is called.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour
{
	public static PlaySound instance;
	public AudioSource buttonSound;
	public AudioSource followRouteSound;
	public AudioSource increaseSpeedSound;
	public AudioSource completeSound;
	public AudioSource failedSound;
	public AudioSource welldoneSound;
	public AudioSource starSound;
	public AudioSource passThroughSound;
	public AudioSource planeSound;
	public AudioSource flySound;

	void Awake()
	{
		instance = this;
	}
	public void PlayButtonSound()
	{
		buttonSound.Play();
	}
	public void PlayFollowRouteSound()
	{
		followRouteSound.Play();
	}
	public void PlayIncreaseSpeedSound()
	{
		increaseSpeedSound.Play();
	}
	public void PlayCompleteSound()
	{
		completeSound.Play();
	}
	public void PlayFailedSound()
	{
		failedSound.Play();
	}
	public void PlayWelldoneSound()
	{
		welldoneSound.Play();
	}
	public void PlayStarSound()
	{
		starSound.Play();
	}
	public void PlayPassThroughSound()
	{
		passThroughSound.Play();
	}
	/// <summary>
	/// Pauses both planeSound and flySound; PlaneSoundCheck and flySoundCheck each start one of
	/// them again.
	/// </summary>
	public void flySound_Pause()
	{
		planeSound.Pause();
		flySound.Pause();
	}
	public void PlaneSoundCheck()
	{
		planeSound.Play();
	}
	public void flySoundCheck()
	{
		flySound.Play();
	}
}
