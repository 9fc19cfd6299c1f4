/*
 * Plays one-shot gameplay sounds requested through the static audio_mode field, and plays the
 * game-over sound when Config.isCrash is set, checking both every frame. Start looks up four
 * AudioSource objects by name, each clip is loaded on first use, and all four sources are enabled
 * or disabled every frame to follow Config.isPlaySound.
 */
using UnityEngine;

public class BgSoundSys : MonoBehaviour
{
	private void Start()
	{
		this.goldSource = GameObject.Find("goldSource").GetComponent<AudioSource>();
		this.letterSource = GameObject.Find("letterSource").GetComponent<AudioSource>();
		this.overCarSource = GameObject.Find("overCarSource").GetComponent<AudioSource>();
		this.gameOverSource = GameObject.Find("GameOver").GetComponent<AudioSource>();
	}

	private void Update()
	{
		if (!Config.isPlaySound)
		{
			this.overCarSource.enabled = false;
			this.goldSource.enabled = false;
			this.letterSource.enabled = false;
			this.gameOverSource.enabled = false;
			return;
		}
		this.overCarSource.enabled = true;
		this.goldSource.enabled = true;
		this.letterSource.enabled = true;
		this.gameOverSource.enabled = true;
		if (!Config.isCrash)
		{
			this.isGameOver = false;
			if (Config.CurrentMode == GameMode.MainPlayMode)
			{
				// Modes 1 to 4 each pick a clip. When the chosen source is idle, the clip starts
				// and the mode stays set, so on a later frame the source is found playing and the
				// mode is cleared to 0. A request that arrives while that source is already busy
				// is cleared the same way, without restarting the sound.
				switch (BgSoundSys.audio_mode)
				{
				case 1:
					if (!this.goldSource.audio.isPlaying)
					{
						if (this.gold == null)
						{
							this.gold = Resource.LoadResource("Sound/gold") as AudioClip;
						}
						this.goldSource.audio.clip = this.gold;
						this.goldSource.Play();
						return;
					}
					BgSoundSys.audio_mode = 0;
					return;
				case 2:
					if (!this.letterSource.audio.isPlaying)
					{
						if (this.letter == null)
						{
							this.letter = Resource.LoadResource("Sound/letter") as AudioClip;
						}
						this.letterSource.audio.clip = this.letter;
						this.letterSource.Play();
						return;
					}
					BgSoundSys.audio_mode = 0;
					return;
				case 3:
					// Mode 3 reuses letterSource, so an item request made while the letter sound
					// is playing is dropped.
					if (!this.letterSource.audio.isPlaying)
					{
						if (this.item == null)
						{
							this.item = Resource.LoadResource("Sound/item") as AudioClip;
						}
						this.letterSource.audio.clip = this.item;
						this.letterSource.Play();
						return;
					}
					BgSoundSys.audio_mode = 0;
					return;
				case 4:
					if (!this.overCarSource.audio.isPlaying)
					{
						if (this.overCar == null)
						{
							this.overCar = Resource.LoadResource("Sound/addScore") as AudioClip;
						}
						this.overCarSource.audio.clip = this.overCar;
						this.overCarSource.Play();
						return;
					}
					BgSoundSys.audio_mode = 0;
					return;
				default:
					return;
				}
			}
		}
		else if (!this.gameOverSource.audio.isPlaying && !this.isGameOver)
		{
			// isGameOver limits the game-over sound to one play per crash; it is cleared again
			// once isCrash goes false.
			if (this.gameOver == null)
			{
				this.gameOver = Resource.LoadResource("Sound/gameover") as AudioClip;
			}
			this.gameOverSource.clip = this.gameOver;
			this.gameOverSource.loop = false;
			this.gameOverSource.Play();
			this.isGameOver = true;
		}
	}

	private AudioClip gold;

	private AudioClip letter;

	private AudioClip overCar;

	private AudioClip gameOver;

	private AudioClip item;

	private AudioSource goldSource;

	private AudioSource letterSource;

	private AudioSource overCarSource;

	private AudioSource gameOverSource;

	public static int motoStatus;

	public static int audio_mode;

	public static bool motoMusicStatus;

	private bool isGameOver;
}
