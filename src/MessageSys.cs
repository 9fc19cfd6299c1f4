/*
 * Plays the race start prompts as a chain driven by static flags: ready, then go, then, in the
 * first scene and the first five modes, tap with its word, then turn; the becareful prompt runs on
 * its own flag. Start clones each template texture; every frame Update shows a flagged prompt and,
 * once its duration has passed since it first showed, stops and hides it and sets the next flag.
 * Other code starts the chain by setting isPlayReady, and ClearAllMessages, reached through
 * isReset or SendMessage, stops every prompt.
 */
using UnityEngine;

public class MessageSys : MonoBehaviour
{
	private void Awake()
	{
		MessageSys.messageSys = base.gameObject;
	}

	private void Start()
	{
		// Durations in seconds: becareful 2, ready 1, go 2, tap, tap word and turn 3 each. The
		// MessageInfo constructor parents each clone under messageSys, which Awake has set.
		this.becarefulInfo = new MessageSys.MessageInfo((GUITexture)UnityEngine.Object.Instantiate(this.becarefulGUI, this.becarefulGUI.transform.position, this.becarefulGUI.transform.rotation), 2f, 0f);
		this.becarefulInfo.gui.gameObject.SetActive(false);
		this.readyInfo = new MessageSys.MessageInfo((GUITexture)UnityEngine.Object.Instantiate(this.readyGUI, this.readyGUI.transform.position, this.readyGUI.transform.rotation), 1f, 0f);
		this.readyInfo.gui.gameObject.SetActive(false);
		this.goInfo = new MessageSys.MessageInfo((GUITexture)UnityEngine.Object.Instantiate(this.goGUI, this.goGUI.transform.position, this.goGUI.transform.rotation), 2f, 0f);
		this.goInfo.gui.gameObject.SetActive(false);
		this.tapInfo = new MessageSys.MessageInfo((GUITexture)UnityEngine.Object.Instantiate(this.tapGUI, this.tapGUI.transform.position, this.tapGUI.transform.rotation), 3f, 0f);
		this.tapInfo.gui.gameObject.SetActive(false);
		this.tapWordInfo = new MessageSys.MessageInfo((GUITexture)UnityEngine.Object.Instantiate(this.tapWordGUI, this.tapWordGUI.transform.position, this.tapWordGUI.transform.rotation), 3f, 0f);
		this.tapWordInfo.gui.gameObject.SetActive(false);
		this.turnInfo = new MessageSys.MessageInfo((GUITexture)UnityEngine.Object.Instantiate(this.turnGUI, this.turnGUI.transform.position, this.turnGUI.transform.rotation), 3f, 0f);
		this.turnInfo.gui.gameObject.SetActive(false);
	}

	private void Update()
	{
		// Checked first, so a reset clears every flag before any prompt can show in this frame.
		if (MessageSys.isReset)
		{
			MessageSys.isReset = false;
			this.ClearAllMessages();
		}
		if (MessageSys.isPlayBecareful)
		{
			// Not playing means the prompt has not started or its clip ended before the duration
			// did; Show then starts or replays it.
			if (!this.becarefulInfo.gui.animation.isPlaying)
			{
				this.becarefulInfo.Show();
			}
			else if (Time.time - this.becarefulInfo.startPlayTime > this.becarefulInfo.duration)
			{
				MessageSys.isPlayBecareful = false;
				this.becarefulInfo.gui.animation.Stop();
				this.becarefulInfo.gui.gameObject.SetActive(false);
			}
		}
		if (MessageSys.isPlayReady)
		{
			if (!this.readyInfo.gui.animation.isPlaying)
			{
				this.readyInfo.Show();
			}
			else if (Time.time - this.readyInfo.startPlayTime > this.readyInfo.duration)
			{
				MessageSys.isPlayReady = false;
				// Go is checked below in this same Update, so it shows in the same frame that
				// ready ends.
				MessageSys.isPlayGo = true;
				this.readyInfo.gui.animation.Stop();
				this.readyInfo.gui.gameObject.SetActive(false);
			}
		}
		if (MessageSys.isPlayGo)
		{
			if (!this.goInfo.gui.animation.isPlaying)
			{
				this.goInfo.Show();
			}
			else if (Time.time - this.goInfo.startPlayTime > this.goInfo.duration)
			{
				MessageSys.isPlayGo = false;
				// Scene index 0 and mode indices 0 to 4 only.
				if (GameConfig.Scenes.CurrentIndex == 0 && GameConfig.Modes.CurrentIndex < 5)
				{
					MessageSys.isPlayTap = true;
				}
				this.goInfo.gui.animation.Stop();
				this.goInfo.gui.gameObject.SetActive(false);
			}
		}
		if (MessageSys.isPlayTap)
		{
			if (!this.tapInfo.gui.animation.isPlaying)
			{
				this.tapInfo.Show();
				// The word prompt starts with tap and is stopped with it; its own duration is not
				// read.
				this.tapWordInfo.gui.gameObject.SetActive(true);
				this.tapWordInfo.gui.animation.Play();
			}
			else if (Time.time - this.tapInfo.startPlayTime > this.tapInfo.duration)
			{
				MessageSys.isPlayTap = false;
				MessageSys.isPlayTurn = true;
				this.tapInfo.gui.animation.Stop();
				this.tapInfo.gui.gameObject.SetActive(false);
				this.tapWordInfo.gui.animation.Stop();
				this.tapWordInfo.gui.gameObject.SetActive(false);
			}
		}
		if (MessageSys.isPlayTurn)
		{
			if (!this.turnInfo.gui.animation.isPlaying)
			{
				this.turnInfo.Show();
			}
			else if (Time.time - this.turnInfo.startPlayTime > this.turnInfo.duration)
			{
				MessageSys.isPlayTurn = false;
				this.turnInfo.gui.animation.Stop();
				this.turnInfo.gui.gameObject.SetActive(false);
			}
		}
		// A touch or click while tap is flagged ends tap early without setting isPlayTurn, so turn
		// is skipped; this runs after the tap block, so input in the frame tap starts hides it at
		// once.
		if (MessageSys.isPlayTap && (Input.touchCount > 0 || Input.GetMouseButtonDown(0)))
		{
			MessageSys.isPlayTap = false;
			this.tapInfo.gui.animation.Stop();
			this.tapInfo.gui.gameObject.SetActive(false);
			this.tapWordInfo.gui.animation.Stop();
			this.tapWordInfo.gui.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Private, so GameControl reaches it with SendMessage before setting isPlayReady; the clears
	/// happen first and the new chain starts on the next Update.
	/// </summary>
	private void ClearAllMessages()
	{
		MessageSys.isPlayTurn = false;
		MessageSys.isPlayTap = false;
		MessageSys.isPlayReady = false;
		MessageSys.isPlayGo = false;
		MessageSys.isPlayBecareful = false;
		this.becarefulInfo.gui.animation.Stop();
		this.becarefulInfo.gui.gameObject.SetActive(false);
		this.readyInfo.gui.animation.Stop();
		this.readyInfo.gui.gameObject.SetActive(false);
		this.goInfo.gui.animation.Stop();
		this.goInfo.gui.gameObject.SetActive(false);
		this.tapInfo.gui.animation.Stop();
		this.tapInfo.gui.gameObject.SetActive(false);
		this.tapWordInfo.gui.animation.Stop();
		this.tapWordInfo.gui.gameObject.SetActive(false);
		this.turnInfo.gui.animation.Stop();
		this.turnInfo.gui.gameObject.SetActive(false);
	}

	public GUITexture becarefulGUI;

	private MessageSys.MessageInfo becarefulInfo;

	public GUITexture goGUI;

	public static bool isPlayBecareful;

	public static bool isPlayGo;

	private MessageSys.MessageInfo goInfo;

	public GUITexture readyGUI;

	public static bool isPlayReady;

	private MessageSys.MessageInfo readyInfo;

	public GUITexture tapGUI;

	public static bool isPlayTap;

	private MessageSys.MessageInfo tapInfo;

	public GUITexture tapWordGUI;

	private MessageSys.MessageInfo tapWordInfo;

	public GUITexture turnGUI;

	public static bool isPlayTurn;

	private MessageSys.MessageInfo turnInfo;

	public static bool isReset;

	/// <summary>
	/// Set in Awake and used by every MessageInfo as the parent of its clone.
	/// </summary>
	public static GameObject messageSys;

	private class MessageInfo
	{
		public MessageInfo(GUITexture gui, float duration, float startPlayTime)
		{
			gui.transform.parent = MessageSys.messageSys.transform;
			this.gui = gui;
			this.duration = duration;
			this.startPlayTime = startPlayTime;
		}

		/// <summary>
		/// The time is taken only when the prompt first shows, not when a short clip replays.
		/// </summary>
		public void Show()
		{
			if (!this.gui.gameObject.activeSelf)
			{
				this.startPlayTime = Time.time;
			}
			this.gui.gameObject.SetActive(true);
			this.gui.animation.Play();
		}

		public GUITexture gui;

		public float duration;

		public float startPlayTime;
	}
}
