/*
 * A spinning pickup that destroys itself after eight seconds. When an object tagged MotorAI enters
 * it and Config.isCrash is false, it fills the spaced letter text, raises the tip flag and
 * advances the saved letter count up to five. On the fifth letter it marks the current streak slot
 * claimable in the saved status string and records the completion day that Page14DailyMission
 * later reads to judge the streak.
 */
using UnityEngine;

public class LetterTrigger : MonoBehaviour {
	private float spawnTime;
	private Vector3 oriPosition;
	
	void Start()
	{
		spawnTime=Time.time;
		oriPosition=transform.position;
		
	}
	
	void Update () 
	{
		transform.Rotate(new Vector3(100*Time.deltaTime,0,0));
		if(Time.time-spawnTime>8)
		Destroy(gameObject);
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag==GameObjectTagName.MotorAI.ToString()&&!Config.isCrash)
		{
			
			// Builds the spaced text from the whole word, e.g. "abcde" becomes "a b c d e " with a
			// trailing space.
			CharToString();
			Config.isTip=true;
			BgSoundSys.audio_mode=2;
			
			// At five the count stays put, but the tip is still raised and the pickup is still
			// destroyed.
			if(Config.letterCount<5)
			{
				Config.letterCount++;
				PlayerGameStatusSys.SetInt(GameDataKey.LetterCount.ToString(),Config.letterCount);
				if(Config.letterCount==5)
				{
					Config.CompleteDailyMissions=PlayerGameStatusSys.GetInt(GameDataKey.CompleteDailyMissions.ToString(),Config.CompleteDailyMissions);
					Config.CompleteDailyMissions++;
					string status=PlayerGameStatusSys.GetString(GameDataKey.DailyMissionStatus.ToString(),string.Empty);
					if(status.Length<=0)
					{
						status="0#0#0#0#0#";
					}
					// Slot k's digit sits at char 2k of "d#d#d#d#d#". For example seriesDays 7
					// gives 7%5=2, index 4 and "0#0#1#0#0#"; a 1 makes that slot claimable on the
					// mission page.
					switch(Config.seriesDays%5)
					{
					case 0:
						PlayerGameStatusSys.SetString(GameDataKey.DailyMissionStatus.ToString(),replaceDailyMissionStatus(status,0));
						break;
					case 1:
						PlayerGameStatusSys.SetString(GameDataKey.DailyMissionStatus.ToString(),replaceDailyMissionStatus(status,2));
						break;
					case 2:
						PlayerGameStatusSys.SetString(GameDataKey.DailyMissionStatus.ToString(),replaceDailyMissionStatus(status,4));
						break;
					case 3:
						PlayerGameStatusSys.SetString(GameDataKey.DailyMissionStatus.ToString(),replaceDailyMissionStatus(status,6));
						break;
					case 4:
						PlayerGameStatusSys.SetString(GameDataKey.DailyMissionStatus.ToString(),replaceDailyMissionStatus(status,8));
						break;
					}
					PlayerGameStatusSys.SetInt(GameDataKey.CompleteDailyMissions.ToString(),Config.CompleteDailyMissions);
					// This day number is the one IsSeriesDay subtracts from today to decide
					// whether the streak goes on.
					PlayerGameStatusSys.SetInt(GameDataKey.completedDay.ToString(),Page14DailyMission.getCurrentDay());
				}
				PlayerGameStatusSys.Flush();
			}
			
			Destroy(gameObject);
		}
	}
	
	void CharToString()
	{
		Config.currenDailyMissionLetter="";
		char[] ch=Config.word.ToCharArray();
		for(int i=0;i<ch.Length;i++)
		{
			Config.currenDailyMissionLetter+=ch[i]+" ";
		}
	}
	/// <summary>
	/// Only the char at index is replaced; an index past the end returns the string unchanged.
	/// </summary>
	string replaceDailyMissionStatus(string current,int index)
	{
		char[] ch=current.ToCharArray();
		for(int i=0;i<ch.Length;i++)
		{
			if(i==index)
			ch[i]='1';
		}
		return new string(ch);
	}
	
}
