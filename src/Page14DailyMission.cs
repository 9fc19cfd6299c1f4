/*
 * Runs the daily mission page: a five-letter word to collect, a five-slot streak of gold and prize
 * rewards, and a countdown to midnight. Static Init loads the letter count, streak and word and
 * checks the streak. OnEnable parses the saved slot status into Config.dailyMissionList and flags
 * the letters for reload, which the next Update applies. OnGUI draws letters, the four gold rows
 * and the fifth-day prize; a claim button sets a slot to 2 and opens ShowDialog. ShowDialog grants
 * the reward and writes the status string back.
 */
using UnityEngine;
using System;

public class Page14DailyMission : MonoBehaviour {
	
	public Texture secondBg;
	
	public Texture daliBtn;
	
	public Texture daliBtnCompleted;
	
	public Texture getGoldBtnNormal;
	
	public Texture getGoldBtnCompleted;
	
	public Texture dialogBg;
	
	public Texture IknowBg;
	
	public Texture fiveDayBg;
	
	public Texture fiveDayBgCompleted;
	
	public Font timeFont;
	
	public GUIStyle homeBtnStyle;
	
	public GUIStyle getGoldBtnStyle;
	
	public GUIStyle IknowBtnStyle;
	
	public GUIStyle stopBtnStyle;
	
	public GUIStyle getFiveDayStyle;
	
	private GUIStyle timeStyle;
	
	private GUIStyle daliStyle;
	
	private GUIStyle daliStyleNormal;
	
	private GUIStyle dayStyle;
	
	private GUIStyle dayCompleStyle;
	
	private GUIStyle goldStyle;
	
	private GUIStyle goldCompleStyle;
	
	private GUIStyle getGoldStyle;
	
	/// <summary>
	/// Filled by SetLetter: letter holds the uppercased word and letter_on its first letterCount
	/// chars.
	/// </summary>
	private char[] letter=new char[5];
	
	private char[] letter_on=new char[5];
	
	private Rect secondBgRect;
	
	private Rect homeBtnRect;
	
	private Rect daliBtnRect;
	
	private Rect timeRect;
	
	private Rect[] letterRect=new Rect[5];
	
	private Rect[] dayRect=new Rect[4];
	
	private Rect[] goldRect=new Rect[4];
	
	private Rect[] getGoldBtnRect=new Rect[4];
	
	private Rect dialogBgRect;
	
	private Rect IknowBgRect;
	
	private Rect fiveDayBgRect;
	
	private float time;
	
	private string currentTime;
	
	private DateTime nextMidnight;
	
	private float position;
	
	/// <summary>
	/// How many leading letters OnGUI draws in black as collected.
	/// </summary>
	private int num_on;
	
	/// <summary>
	/// True while a reward dialog is open; claim buttons ignore clicks while it is set.
	/// </summary>
	private bool isShow;
	
	/// <summary>
	/// Set once stop is pressed on the slot-4 dialog, freezing prize until it is granted.
	/// </summary>
	private bool isRandom;
	
	private int showNum;
	
	private int prize;
	
	void Awake()
	{
		secondBgRect=new Rect(0,0,Screen.width,Screen.height);
		
		// Positions are fractions of the screen; sizes are texture or fixed sizes scaled by
		// GUIConfig's factors.
		daliBtnRect=new Rect(Screen.width/1.53f,Screen.height/1.31f,daliBtn.width*GUIConfig.scalingX,daliBtn.height*GUIConfig.scalingY);
		fiveDayBgRect=new Rect(Screen.width/9f,Screen.height/1.29f,fiveDayBg.width*GUIConfig.scalingX,fiveDayBg.height*GUIConfig.scalingY);
		timeRect=new Rect(Screen.width/1.58f,Screen.height/6.5f,100*GUIConfig.scalingX,50*GUIConfig.scalingY);
		
		dayRect[0]=new Rect(Screen.width/6.5f,Screen.height/2.725f,100*GUIConfig.scalingX,50*GUIConfig.scalingY);
		dayRect[1]=new Rect(Screen.width/6.5f,Screen.height/2.1f,100*GUIConfig.scalingX,50*GUIConfig.scalingY);
		dayRect[2]=new Rect(Screen.width/6.5f,Screen.height/1.715f,100*GUIConfig.scalingX,50*GUIConfig.scalingY);
		dayRect[3]=new Rect(Screen.width/6.5f,Screen.height/1.46f,100*GUIConfig.scalingX,50*GUIConfig.scalingY);
		
		goldRect[0]=new Rect(Screen.width/2f,Screen.height/2.725f,100*GUIConfig.scalingX,50*GUIConfig.scalingY);
		goldRect[1]=new Rect(Screen.width/2f,Screen.height/2.1f,100*GUIConfig.scalingX,50*GUIConfig.scalingY);
		goldRect[2]=new Rect(Screen.width/2f,Screen.height/1.715f,100*GUIConfig.scalingX,50*GUIConfig.scalingY);
		goldRect[3]=new Rect(Screen.width/2f,Screen.height/1.46f,100*GUIConfig.scalingX,50*GUIConfig.scalingY);
		
		getGoldBtnRect[0]=new Rect(Screen.width/1.45f,Screen.height/2.75f,getGoldBtnNormal.width*GUIConfig.scalingX,getGoldBtnNormal.height*GUIConfig.scalingY);
		getGoldBtnRect[1]=new Rect(Screen.width/1.45f,Screen.height/2.125f,getGoldBtnNormal.width*GUIConfig.scalingX,getGoldBtnNormal.height*GUIConfig.scalingY);
		getGoldBtnRect[2]=new Rect(Screen.width/1.45f,Screen.height/1.73f,getGoldBtnNormal.width*GUIConfig.scalingX,getGoldBtnNormal.height*GUIConfig.scalingY);
		getGoldBtnRect[3]=new Rect(Screen.width/1.45f,Screen.height/1.47f,getGoldBtnNormal.width*GUIConfig.scalingX,getGoldBtnNormal.height*GUIConfig.scalingY);
		
		dialogBgRect=new Rect(Screen.width/2-dialogBg.width/2f*GUIConfig.scalingX,Screen.height/2-dialogBg.height/2f*GUIConfig.scalingY,dialogBg.width*GUIConfig.scalingX,dialogBg.height*GUIConfig.scalingY);
		
		// Places the button's bottom half a button height above the dialog's bottom edge. For
		// example height 60 at scale 1 gives a top at yMax-90 and a bottom at yMax-30.
		IknowBgRect=new Rect(Screen.width/2-IknowBg.width/2f*GUIConfig.scalingX,dialogBgRect.yMax-(IknowBg.height+IknowBg.height/2)*GUIConfig.scalingY,IknowBg.width*GUIConfig.scalingX,IknowBg.height*GUIConfig.scalingY);
		
		timeStyle=new GUIStyle();
		timeStyle.fontSize=(int)(36*GUIConfig.scalingX);
		timeStyle.font=timeFont;
		timeStyle.normal.textColor=Color.white;
		timeStyle.alignment=TextAnchor.MiddleCenter;
		
		daliStyle=new GUIStyle();
		daliStyle.fontSize=(int)(64*GUIConfig.scalingX);
		daliStyle.font=timeFont;
		daliStyle.normal.textColor=new Color(108/255f,106/255f,106/255f);
		daliStyle.alignment=TextAnchor.UpperCenter;
		
		daliStyleNormal=new GUIStyle();
		daliStyleNormal.fontSize=(int)(64*GUIConfig.scalingX);
		daliStyleNormal.font=timeFont;
		daliStyleNormal.normal.textColor=Color.black;
		daliStyleNormal.alignment=TextAnchor.UpperCenter;
		
		dayStyle=new GUIStyle();
		dayStyle.fontSize=(int)(32*GUIConfig.scalingX);
		dayStyle.font=timeFont;
		dayStyle.normal.textColor=new Color(108/255f,106/255f,106/255f);
		dayStyle.alignment=TextAnchor.MiddleCenter;
		
		dayCompleStyle=new GUIStyle();
		dayCompleStyle.fontSize=(int)(32*GUIConfig.scalingX);
		dayCompleStyle.font=timeFont;
		dayCompleStyle.normal.textColor=Color.black;
		dayCompleStyle.alignment=TextAnchor.MiddleCenter;
		
		goldStyle=new GUIStyle();
		goldStyle.fontSize=(int)(32*GUIConfig.scalingX);
		goldStyle.font=timeFont;
		goldStyle.normal.textColor=new Color(108/255f,106/255f,106/255f);
		goldStyle.alignment=TextAnchor.MiddleCenter;
		
		goldCompleStyle=new GUIStyle();
		goldCompleStyle.fontSize=(int)(32*GUIConfig.scalingX);
		goldCompleStyle.font=timeFont;
		goldCompleStyle.normal.textColor=new Color(180/255f,95/255f,5/255f);
		goldCompleStyle.alignment=TextAnchor.MiddleCenter;
		
		getGoldStyle=new GUIStyle();
		getGoldStyle.fontSize=(int)(32*GUIConfig.scalingX);
		getGoldStyle.font=timeFont;
		getGoldStyle.normal.textColor=new Color(254/255f,203/255f,127/255f,1);
		
		// Backdating by one second lets the first Update after Awake fill the countdown text
		// instead of a second later.
		time=Time.time-1;
		
		nextMidnight=new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day).AddDays(1);
	}
	
	/// <summary>
	/// The count is read before IsSeriesDay so the streak check can clear it. A dailyMissionDays of
	/// 0 (first run or just reset) picks a fresh word; otherwise the saved word is reused.
	/// </summary>
	public static void Init()
	{
		Config.letterCount=PlayerGameStatusSys.GetInt(GameDataKey.LetterCount.ToString());
		Config.dailyMissionDays=PlayerGameStatusSys.GetInt(GameDataKey.dailyMissionDays.ToString(),0);
		Config.seriesDays=PlayerGameStatusSys.GetInt(GameDataKey.seriesDays.ToString(),0);
		IsSeriesDay();
		if(Config.dailyMissionDays==0)
		{
			ResetWord();
		}
		else
		{
			Config.word=PlayerGameStatusSys.GetString(GameDataKey.word.ToString());
		}
	}
	
	void OnEnable()
	{
		GetDailyMissionData();
		Config.isLoadLetter=true;
	}

	void Update ()
	{
		
		if(Time.time-time>1f)
		{
			time=Time.time;
			// DateTime.Parse of a time-only string gives today's date at that time, which DayTime
			// compares with nextMidnight.
			currentTime=DayTime(DateTime.Now.ToString("HH:mm:ss")).ToString();
		}
		if(Config.isLoadLetter)
		{
			SetLetter();
			Config.isLoadLetter=false;
		}
	}
	
	void OnGUI()
	{
		if(Config.isSetting)
		return;
		// The letter loops draw all five in grey, then redraw the first num_on in black over them.
		GUI.DrawTexture(secondBgRect,secondBg);
		
		GUI.Label(timeRect,currentTime,timeStyle);
		
		for(int i=0;i<5;i++)
		{
			GUI.Label(letterRect[i],letter[i].ToString(),daliStyle);
		}
		for(int i=0;i<num_on;i++)
		{
			GUI.Label(letterRect[i],letter_on[i].ToString(),daliStyleNormal);
		}
		
		// The current slot is seriesDays%5. Rows up to it are drawn in black, rows before it can
		// be claimed at status 1, and the current row needs all five letters too. For example
		// seriesDays 2 has rows 0 and 1 past, row 2 current and row 3 grey.
		for(int i=0;i<4;i++)
		{
			if(Config.seriesDays%5>=i)
			{
				// At slot 0 only row 0 gets here, since 0>=i holds only when i is 0; the other rows
				// are drawn greyed out below.
				if(Config.seriesDays%5==0)
				{
					GUI.Label(dayRect[0],"第1天",dayCompleStyle);
					GUI.Label(goldRect[0],"200金币" ,goldCompleStyle);
					if(Config.dailyMissionList[0]==1)
					{
						if(Config.letterCount==5)
						{
							// GUI.Button runs before the isShow test, so the button is drawn and
							// takes the click even while a dialog is open.
							if(GUI.Button(getGoldBtnRect[0],string.Empty,getGoldBtnStyle)&&!isShow)
							{
								Debug.Log("领取1");
								// The 2 set here reaches the saved data through the SaveStatus
								// call at the end of ShowDialog.
								Config.dailyMissionList[0]=2;
								isShow=true;
								showNum=0;
							}
						}
					}
					else if(Config.dailyMissionList[0]==0)
					{
						GUI.DrawTexture(getGoldBtnRect[0],getGoldBtnNormal);
					}
					else if(Config.dailyMissionList[0]==2)
					{
						GUI.DrawTexture(getGoldBtnRect[0],getGoldBtnCompleted);
					}
				}
				else
				{
					GUI.Label(dayRect[i],"第"+(i+1)+"天",dayCompleStyle);
					GUI.Label(goldRect[i],(i+1)*200+"金币" ,goldCompleStyle);
					if(i<Config.seriesDays%5)
					{
						
						if(Config.dailyMissionList[i]==1)
						{
							if(GUI.Button(getGoldBtnRect[i],string.Empty,getGoldBtnStyle)&&!isShow)
							{
								Config.dailyMissionList[i]=2;
								isShow=true;
								showNum=i;
							}
						}
						else if(Config.dailyMissionList[i]==0)
						{
							GUI.DrawTexture(getGoldBtnRect[i],getGoldBtnNormal);
						}
						else if(Config.dailyMissionList[i]==2)
						{
							GUI.DrawTexture(getGoldBtnRect[i],getGoldBtnCompleted);
						}
						
					}
					if(i==Config.seriesDays%5)
					{
						if(Config.dailyMissionList[i]==1)
						{
							if(Config.letterCount==5)
							{
								if(GUI.Button(getGoldBtnRect[i],string.Empty,getGoldBtnStyle)&&!isShow)
								{
									Config.dailyMissionList[i]=2;
									isShow=true;
									showNum=i;
								}
							}
						}
						else if(Config.dailyMissionList[i]==0)
						{
							GUI.DrawTexture(getGoldBtnRect[i],getGoldBtnNormal);
						}
						else if(Config.dailyMissionList[i]==2)
						{
							GUI.DrawTexture(getGoldBtnRect[i],getGoldBtnCompleted);
						}
					}
				}
				
			}
			else
			{
				// Rows after the current slot show grey text and a locked button.
				GUI.Label(dayRect[i],"第"+(i+1)+"天",dayStyle);
				GUI.Label(goldRect[i],(i+1)*200+"金币" ,goldStyle);
				GUI.DrawTexture(getGoldBtnRect[i],getGoldBtnNormal);
			}
			
		}
		// Status 1 on the fifth-day prize only acts when the current slot is 4, and the stop
		// dialog opens only with all five letters.
		if(Config.dailyMissionList[4]==1)
		{
			if(Config.seriesDays%5==4)
			{
				GUI.DrawTexture(fiveDayBgRect,fiveDayBgCompleted);
				if(Config.letterCount==5)
				{
					if(GUI.Button(daliBtnRect,string.Empty,getFiveDayStyle)&&!isShow)
					{
						// The prize slot is not set to 2 here; ShowDialog does that once the prize
						// is granted.
						isShow=true;
						showNum=4;
					}
				}
				else
				{
					GUI.DrawTexture(daliBtnRect,daliBtn);
				}
				
			}
			
		}
		else if(Config.dailyMissionList[4]==0)
		{
			GUI.DrawTexture(fiveDayBgRect,fiveDayBg);
			GUI.DrawTexture(daliBtnRect,daliBtn);
		}
		else if(Config.dailyMissionList[4]==2)
		{
			GUI.DrawTexture(fiveDayBgRect,fiveDayBgCompleted);
			GUI.DrawTexture(daliBtnRect,daliBtnCompleted);
		}
		
		if(isShow)
		{
			ShowDialog(showNum);
		}
	}
	
	/// <summary>
	/// Counts whole days since a fixed base date, so consecutive calendar days differ by exactly
	/// one.
	/// </summary>
	public static int getCurrentDay()
	{
		
		DateTime currentTime=DateTime.Now;
		DateTime baseTime=new DateTime(2000,1,1);
		TimeSpan span=currentTime-baseTime;
		return span.Days;
	}
	
	private static void IsSeriesDay()
	{
		// The saved day of the last completion is read here, so a completion saved while the game
		// stayed open counts. With no stored day, today is the default, which makes the gap zero
		// and leaves the streak as it is.
		int daysSince=getCurrentDay()-PlayerGameStatusSys.GetInt(GameDataKey.completedDay.ToString(),getCurrentDay());
		// A one-day gap with the word finished extends the streak. It also clears the letters and
		// sets dailyMissionDays to 0, so Init then picks a new word.
		if(daysSince==1&&Config.letterCount==5)
		{
			Config.dailyMissionDays=0;
			Config.letterCount=0;
			PlayerGameStatusSys.SetInt(GameDataKey.LetterCount.ToString(),0);
			Config.seriesDays++;
			PlayerGameStatusSys.SetInt(GameDataKey.seriesDays.ToString(),Config.seriesDays);
			PlayerGameStatusSys.SetInt(GameDataKey.CombeLoginTimes.ToString(),Config.seriesDays);
		}
		else
		if(daysSince>1||daysSince<0)
		{
			Config.dailyMissionDays=0;
			Config.letterCount=0;
			PlayerGameStatusSys.SetInt(GameDataKey.LetterCount.ToString(),0);
			Config.seriesDays=0;
			PlayerGameStatusSys.SetInt(GameDataKey.seriesDays.ToString(),0);
			PlayerGameStatusSys.SetInt(GameDataKey.completedDay.ToString(),getCurrentDay());
			PlayerGameStatusSys.Flush();
		}
	}
	
	/// <summary>
	/// count must not exceed letter's length, or the copy runs past the array.
	/// </summary>
	private char[] ArrayToArray(int count)
	{
		char[] array=new char[count];
		for(int i=0;i<count;i++)
		{
			array[i]=letter[i] ;
		}
		return array;
	}
	
	private static void ResetWord()
	{
		// Range with int arguments excludes the maximum, so any index of Config.words can be
		// picked.
		Config.word=Config.words[UnityEngine.Random.Range(0,Config.words.Length)];
		PlayerGameStatusSys.SetString(GameDataKey.word.ToString(),Config.word);
		// dailyMissionDays becomes non-zero here, which makes Init reload this saved word instead
		// of picking another.
		Config.dailyMissionDays++;
		PlayerGameStatusSys.SetInt(GameDataKey.dailyMissionDays.ToString(),Config.dailyMissionDays);
		PlayerGameStatusSys.Flush();
	}
	
	private void GetDailyMissionData()
	{
		
		Config.dailyMissionList.Clear();
		// A missing status starts as five locked slots.
		string status=PlayerGameStatusSys.GetString(GameDataKey.DailyMissionStatus.ToString(),"0#0#0#0#0#");
		// A new cycle starts at slot 0, e.g. seriesDays 5. Until its word is finished, every
		// slot's status is wiped and saved.
		if(Config.seriesDays%5==0)
		{
			if(Config.letterCount!=5)
			{
				status="0#0#0#0#0#";
				PlayerGameStatusSys.SetString(GameDataKey.DailyMissionStatus.ToString(),status);
			}
		}
			// "0#0#0#0#0#" splits into six items, the last empty, and only the first five are
			// parsed. A status with fewer fields fails here.
			string[] slots=status.Split('#');
		for(int i=0;i<5;i++)
		{
			Config.dailyMissionList.Add(int.Parse(slots[i]));
		}
		
	}
	
	/// <summary>
	/// Time left until nextMidnight; when it reaches or passes 00:00:00 the day rolls over to a new
	/// word and the streak is checked.
	/// </summary>
	private TimeSpan DayTime(string currentTime)
	{
		DateTime nowTime=DateTime.Parse(currentTime);
		
		TimeSpan span =nextMidnight-nowTime;
		// After midnight the saved count is zeroed before IsSeriesDay, which still tests the
		// in-memory count. SetLetter then reloads the zeroed count and the new word. The span
		// returned is the one from before the rollover.
		if(span.Ticks<=0)
		{
			nextMidnight=new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day).AddDays(1);
			PlayerGameStatusSys.SetInt(GameDataKey.LetterCount.ToString(),0);
			IsSeriesDay();
			ResetWord();
			
			position=0;
			SetLetter();
		}
		return span;
		
	}
	
	private void SetLetter()
	{
		Config.letterCount=PlayerGameStatusSys.GetInt(GameDataKey.LetterCount.ToString());
		// OnGUI reads five entries of letter and letterRect, so the word is expected to be five
		// chars.
		letter=Config.word.ToUpperInvariant().ToCharArray();
		letter_on=ArrayToArray(Config.letterCount);
			num_on=Config.letterCount;
		
		letterRect[0].Set(Screen.width/6.3f,238*GUIConfig.scalingY,54*GUIConfig.scalingX,54*GUIConfig.scalingY);
		letterRect[1].Set(Screen.width/3.25f,238*GUIConfig.scalingY,54*GUIConfig.scalingX,54*GUIConfig.scalingY);
		letterRect[2].Set(Screen.width/2.175f,238*GUIConfig.scalingY,54*GUIConfig.scalingX,54*GUIConfig.scalingY);
		letterRect[3].Set(Screen.width/1.65f,238*GUIConfig.scalingY,54*GUIConfig.scalingX,54*GUIConfig.scalingY);
		letterRect[4].Set(Screen.width/1.325f,238*GUIConfig.scalingY,54*GUIConfig.scalingX,54*GUIConfig.scalingY);
	}
	
	/// <summary>
	/// Rebuilds the status in the same layout LetterTrigger edits, e.g. [2,1,0,0,0] gives
	/// "2#1#0#0#0#".
	/// </summary>
	private void SaveStatus()
	{
		string status=null;
		for(int i=0;i<5;i++)
		{
			status+=Config.dailyMissionList[i]+"#";
		}
		PlayerGameStatusSys.SetString(GameDataKey.DailyMissionStatus.ToString(),status);
		PlayerGameStatusSys.Flush();
	}
	
	/// <summary>
	/// Reward dialog for slot: slots 0-3 pay 200 times (slot+1) gold, and slot 4 first shows a
	/// stop button and then a random prize.
	/// </summary>
	private void ShowDialog(int slot)
	{
		
		if(isShow)
		{
			GUI.DrawTexture(dialogBgRect,dialogBg);
			int gold=0;
			string propname=null;
			PropType type=PropType.None;
			// Slots 0 to 3 pay 200, 400, 600 and 800. Slot 4's gold holds either a prop count or a
			// gold amount.
			switch(slot)
			{
			case 0:
				gold=200;
				break;
			case 1:
				gold=400;
				break;
			case 2:
				gold=600;
				break;
			case 3:
				gold=800;
				break;
			case 4:
				// The prize is chosen again on every GUI pass until stop is pressed; the one it
				// stops at is shown and granted.
				if(!isRandom)
				{
					prize=UnityEngine.Random.Range(0,4);
				}
				switch(prize)
				{
				case 0:
					type=PropType.Missile;
					gold=10;
					propname="毁灭天雷";
					break;
				case 1:
					type=PropType.Nitrogen;
					gold=5;
					propname="氮气";
					break;
				case 2:
					type=PropType.Invincible;
					gold=5;
					propname="盾牌";
					break;
				case 3:
					type=PropType.None;
					gold=1500;
					propname="金币";
					break;
				}
				break;
			}
			if(slot!=4)
			GUI.Label(new Rect(IknowBgRect.xMin+80*GUIConfig.scalingX,IknowBgRect.yMin-145*GUIConfig.scalingY,100*GUIConfig.scalingX,100*GUIConfig.scalingY),gold+"金币" ,getGoldStyle);
			else
			GUI.Label(new Rect(IknowBgRect.xMin+80*GUIConfig.scalingX,IknowBgRect.yMin-145*GUIConfig.scalingY,100*GUIConfig.scalingX,100*GUIConfig.scalingY),propname+"x"+gold ,getGoldStyle);
			// After stop, confirming grants the prize. Gold is added to Gold, GoldByPresent and
			// gainGold, which is created if missing. A prop adds its count under the key named by
			// its PropType. The prize slot is then marked 2.
			if(isRandom)
			{
				if(GUI.Button(IknowBgRect,string.Empty,IknowBtnStyle))
				{
					if(type==PropType.None)
					{
						int total=PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString());
						total+=gold;
						PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(),total);
						PlayerGameStatusSys.SetInt(GameDataKey.GoldByPresent.ToString(),gold+PlayerGameStatusSys.GetInt(GameDataKey.GoldByPresent.ToString()));
						TalkingDataControl.TDReward(gold,RewardType.DailyMissionReward,PropType.Gold);
						
						//战绩添加
						if(PlayerGameStatusSys.HasKey(GameDataKey.gainGold.ToString()))
						{
							PlayerGameStatusSys.SetInt(GameDataKey.gainGold.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.gainGold.ToString())+gold);
						}
						else
						{
							PlayerGameStatusSys.SetInt(GameDataKey.gainGold.ToString(),gold);
						}
					}
					else
					{
						int total=PlayerGameStatusSys.GetInt(type.ToString());
						total+=gold;
						TalkingDataControl.TDReward(gold,RewardType.DailyMissionReward,type);
						PlayerGameStatusSys.SetInt(type.ToString(),total);
					}
					Config.dailyMissionList[4]=2;
					isShow=false;
					isRandom=false;
					Debug.Log("2保存");
					PlayerGameStatusSys.Flush();
				}
			}
			else if(slot==4)
			{
				if(GUI.Button(IknowBgRect,string.Empty,stopBtnStyle))
				{
					isRandom=true;
				}
			}
			else
			{
				// Slots 0 to 3 grant gold the same way as the gold prize, then close the dialog.
				if(GUI.Button(IknowBgRect,string.Empty,IknowBtnStyle))
				{
					int total=PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString());
					total+=gold;
					PlayerGameStatusSys.SetInt(GameDataKey.GoldByPresent.ToString(),gold+PlayerGameStatusSys.GetInt(GameDataKey.GoldByPresent.ToString()));
					TalkingDataControl.TDReward(gold,RewardType.DailyMissionReward,PropType.Gold);
					
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(),total);
					
					if(PlayerGameStatusSys.HasKey(GameDataKey.gainGold.ToString()))
					{
						PlayerGameStatusSys.SetInt(GameDataKey.gainGold.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.gainGold.ToString())+gold);
					}
					else
					{
						PlayerGameStatusSys.SetInt(GameDataKey.gainGold.ToString(),gold);
					}
					isShow=false;
					Debug.Log("1保存");
					PlayerGameStatusSys.Flush();
				}
			}
			// Runs on every GUI pass while the dialog is open, so a status of 2 set at claim time
			// is saved before the reward is confirmed.
			SaveStatus();
		}
	}
}
