/*
 * Pops up the letter just collected. When Config.isTip is set it clones the letter texture and
 * loads the image for the word's letterCount-th character; on the fifth letter it also clones the
 * mission-complete banner.
 */
using UnityEngine;

public class GUITipMessage : MonoBehaviour {
	public GUITexture letterTexture;
	
	public GUITexture dailyMissionCompleteTexture;
	
	private GUITexture letter;
	
	private GUITexture dailyMissionComplete;
	
	private float time;
	
	void Start () {
		time=Time.time;
	}
	
	void Update () 
	{
		// isTip stays set until these checks pass, so during the five-second gap a tip is delayed
		// rather than dropped.
		if(Config.isTip&&!Config.isCrash&&!letterTexture.animation.isPlaying&&(Time.time-time)>5)
		{
			time=Time.time;
			Config.isTip=false;
			
			letter=Instantiate(letterTexture)as GUITexture;
			letter.texture=Resource.LoadResource("letter_on/"+Config.word.ToCharArray()[Config.letterCount-1]+"_on")as Texture;
			if(Config.letterCount==5&&!dailyMissionCompleteTexture.animation.isPlaying)
			{
				dailyMissionComplete=Instantiate(dailyMissionCompleteTexture)as GUITexture;
				dailyMissionComplete.texture=Resource.LoadResource("HintMessage/missioncompleted")as Texture;
			}
		}
	}
		
}
