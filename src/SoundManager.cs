/*
 * Holds one AudioSource per sound and one method for each. One-shot sounds call Play directly,
 * while the methods taking a bool go through SetLoop, which plays on true and stops on false.
 * Awake publishes the object through the static instance, which LevelEndHandler and
 * ObjectiveDialogueHandler use for the click sound.
 */
using UnityEngine;

/// <summary>
/// Plays and stops every sound of the game; reached through SoundManager.instance.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;

	public AudioSource buttonClick;
	public AudioSource death;
	public AudioSource levelComplete;
	public AudioSource levelFail;
	public AudioSource robotDeath;
	public AudioSource robotOff;
	public AudioSource spark;
	public AudioSource stamp;
	public AudioSource warningBeep;
	public AudioSource coin;
	public AudioSource cutScene1;
	public AudioSource cutScene6;
	public AudioSource cutScene7;
	public AudioSource cutScene8;
	public AudioSource cutScene9;
	public AudioSource gamePlay;
	public AudioSource miniGunFired;
	public AudioSource transformSound;

	public bool levelCompleted;
	public bool playerDied;
	public bool playRocketSoundOnce;

	void Awake()
	{
		// Each Awake overwrites instance, so with two managers the one that woke last is used.
		instance = this;
	}

	/// <summary>
	/// Starts the source when play is true and stops it when false.
	/// </summary>
	void SetLoop(AudioSource source, bool play)
	{
		// The same method starts and stops a sound, so callers pair true and false calls to end a
		// looping sound.
		if (play)
		{
			source.Play();
		}
		else
		{
			source.Stop();
		}
	}

	public void PlayButtonClickSound()
	{
		buttonClick.Play();
	}

	public void PlayDeathSound()
	{
		death.Play();
	}

	public void PlayLevelCompleteSound()
	{
		levelComplete.Play();
	}

	public void PlayLevelFailSound()
	{
		levelFail.Play();
	}

	public void PlayRobotDeathSound()
	{
		robotDeath.Play();
	}

	public void PlayRobotOffSound(bool check)
	{
		SetLoop(robotOff, check);
	}

	public void PlaySparkSound(bool check)
	{
		SetLoop(spark, check);
	}

	public void PlayStampSound()
	{
		stamp.Play();
	}

	public void PlayWarningBeepSound(bool check)
	{
		SetLoop(warningBeep, check);
	}

	public void PlaycoinSound()
	{
		coin.Play();
	}

	public void SetCutScene1(bool check)
	{
		SetLoop(cutScene1, check);
	}

	public void SetCutScene6(bool check)
	{
		SetLoop(cutScene6, check);
	}

	public void SetCutScene7(bool check)
	{
		SetLoop(cutScene7, check);
	}

	public void SetCutScene8(bool check)
	{
		SetLoop(cutScene8, check);
	}

	public void SetCutScene9(bool check)
	{
		SetLoop(cutScene9, check);
	}

	/// <summary>
	/// The game play music.
	/// </summary>
	public void SetGp(bool check)
	{
		SetLoop(gamePlay, check);
	}

	public void SetMiniGunFiredSound(bool check)
	{
		SetLoop(miniGunFired, check);
	}

	public void Transform_sound()
	{
		transformSound.Play();
	}
}
