/*
 * Holds the game's global state as static members: per-run counters and flags, tuning constants,
 * reward tables and resource paths, which other classes read and write directly. Reset prepares
 * the counters for a new run, while ResetForSaveme only re-pauses a run that is being continued.
 * Several counters and tables are kept XORed with 85 and decoded by their properties. channelId
 * lazily reads a distribution channel name from streaming assets, and that channel also decides a
 * few channel-specific values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Config
{
	/// <summary>
	/// Clears per-run progress. The cup type is 0 when the current mode has a time limit and 4
	/// otherwise.
	/// </summary>
	public static void Reset()
	{
		Config.saveMeTotlaTime = 0f;
		Config.isPlayPaused = true;
		Config.isMotoStarted = false;
		Config.currentEmerald = 3;
		Config.currentPlayTime = 0f;
		Config.currentPlayDistance = 0f;
		Config.currentPlayScore = 0f;
		Config.currentPlayOverCar = 0;
		Config.currentProfectOverCar = 0;
		Config.currentCupType = ((GameConfig.Modes.Current.TimeLimit > 0) ? 0 : 4);
		Config.GoldByPlaying = 0;
		Config.currentBossDamage = 0f;
		Config.isFirstPlayLevel1 = false;
		// channelId is evaluated first, so this may be where the channel file is first loaded and
		// waited on. The first-play flag is only looked up for these two channels on the first
		// scene and first mode, and it is written back as false, so it reads true on the first
		// such run only.
		if ((Config.channelId == ChannelID.KuPai || Config.channelId == ChannelID.JinLi) && GameConfig.Scenes.CurrentIndex == 0 && GameConfig.Modes.CurrentIndex == 0)
		{
			Config.isFirstPlayLevel1 = PlayerGameStatusSys.GetBool(GameDataKey.IsFirstPlayLevel1.ToString(), true);
			if (Config.isFirstPlayLevel1)
			{
				PlayerGameStatusSys.SetBool(GameDataKey.IsFirstPlayLevel1.ToString(), false);
			}
		}
	}

	/// <summary>
	/// Unlike Reset, this leaves time, distance, score and gold untouched, so the run continues
	/// from where it stopped.
	/// </summary>
	public static void ResetForSaveme()
	{
		Config.isSaveMe = true;
		Config.isPlayPaused = true;
		Config.isMotoStarted = false;
	}

	/// <summary>
	/// Turns each entry into 0 if it is exactly "0" and into 1 otherwise, joined with '#':
	/// {"0","7","0"} gives 0#1#0, and an empty array gives an empty string.
	/// </summary>
	public static string AwardRefresh(string[] awardList)
	{
		string text = string.Empty;
		for (int i = 0; i < awardList.Length; i++)
		{
			if (i == 0)
			{
				if (awardList[i] == "0")
				{
					text += "0";
				}
				else
				{
					text += "1";
				}
			}
			else if (awardList[i] == "0")
			{
				text += "#0";
			}
			else
			{
				text += "#1";
			}
		}
		return text;
	}

	public static string DevicesID
	{
		get
		{
			// The identifier is cached on first read; an empty result is fetched again on the next
			// read.
			if (string.IsNullOrEmpty(Config._DevicesID))
			{
				Config._DevicesID = SystemInfo.deviceUniqueIdentifier;
			}
			return Config._DevicesID;
		}
	}

	public static bool isPlaySound
	{
		get
		{
			return Config._isPlaySound;
		}
		set
		{
			Config._isPlaySound = value;
			// The setter also mutes or unmutes all sound through AudioListener.volume. The field's
			// initial true value does not touch the volume until the setter runs.
			AudioListener.volume = Config._isPlaySound ? 1f : 0f;
		}
	}

	public static int currentEmerald
	{
		get
		{
			return Config._currentEmerald;
		}
		set
		{
			Config._currentEmerald = value;
		}
	}

	public static ChannelID channelId
	{
		get
		{
			// Unknown means the file has not been read yet or an earlier read failed; in both
			// cases the file is requested again.
			if (Config.androidChannelId == ChannelID.Unknown)
			{
				try
				{
					WWW wwwAEChannel = new WWW(Application.streamingAssetsPath + "/ae_channel.txt");
					// This blocks the calling thread, polling up to 30 times at 100 ms intervals,
					// so a first read can stall for about 3 s.
					for (int i = 0; i < 30; i++)
					{
						if (wwwAEChannel.isDone)
						{
							break;
						}
						System.Threading.Thread.Sleep(100);
					}
					string text = wwwAEChannel.text;
					int lineBreak = text.IndexOfAny(new char[]
					{
						'\r',
						'\n'
					});
					// Only the first line of the file is kept, trimmed and matched
					// case-insensitively against the ChannelID names.
					if (lineBreak > 0)
					{
						text = text.Substring(0, lineBreak);
					}
					text = text.Trim();
					Config.androidChannelId = (ChannelID)Enum.Parse(typeof(ChannelID), text, true);
				}
				catch (Exception ex)
				{
					// Any failure is only logged, which leaves the value Unknown so that a later
					// read tries again.
					Debug.LogError(ex.ToString());
				}
			}
			return Config.androidChannelId;
		}
	}

	public static int[] newbiePackage
	{
		get
		{
			// Stored entries are XORed with 85 and decoded into a new array on each read, so
			// changing the returned array does not alter the table.
			return new int[]
			{
				Config._newbiePackage[0] ^ 85,
				Config._newbiePackage[1] ^ 85,
				Config._newbiePackage[2] ^ 85,
				Config._newbiePackage[3] ^ 85,
				Config._newbiePackage[4] ^ 85
			};
		}
	}

	public static int[] GoldList
	{
		get
		{
			// Decoded the same way as newbiePackage, seven entries.
			return new int[]
			{
				Config._GoldList[0] ^ 85,
				Config._GoldList[1] ^ 85,
				Config._GoldList[2] ^ 85,
				Config._GoldList[3] ^ 85,
				Config._GoldList[4] ^ 85,
				Config._GoldList[5] ^ 85,
				Config._GoldList[6] ^ 85
			};
		}
	}

	public static string[] GoldType
	{
		get
		{
			string[] result = new string[]
			{
				"Gold",
				"Missile",
				"Gold",
				"Invincible",
				"Gold",
				"Nitrogen",
				"Emerald"
			};
			// Entry 4 is replaced for two channels. The array is built fresh on each call, so the
			// change never persists between calls.
			if (Config.channelId == ChannelID.JinLi || Config.channelId == ChannelID.KuPai)
			{
				result[4] = "Moto";
			}
			return result;
		}
	}

	public static int[,] Stageproperty
	{
		get
		{
			// Three rows of two values, each XORed with 85 in storage and decoded into a new array
			// on every read.
			return new int[,]
			{
				{
					Config._Stageproperty[0, 0] ^ 85,
					Config._Stageproperty[0, 1] ^ 85
				},
				{
					Config._Stageproperty[1, 0] ^ 85,
					Config._Stageproperty[1, 1] ^ 85
				},
				{
					Config._Stageproperty[2, 0] ^ 85,
					Config._Stageproperty[2, 1] ^ 85
				}
			};
		}
	}

	public static string[] StageKey
	{
		get
		{
			return new string[]
			{
				"MissileKey",
				"NitrogenKey",
				"InvincibleKey"
			};
		}
	}

	public static int[] AwardList
	{
		get
		{
			return new int[]
			{
				3,
				5,
				15
			};
		}
	}

	/// <summary>
	/// The backing value is stored XORed with 85: setting 10 stores 95, and reading gives 10 again.
	/// The zero-initialised field reads as 85 until the setter runs, so Reset's assignment of 0 is
	/// what makes it read 0.
	/// </summary>
	public static int currentPlayOverCar
	{
		get
		{
			return Config._currentPlayOverCar ^ 85;
		}
		set
		{
			Config._currentPlayOverCar = (value ^ 85);
		}
	}

	/// <summary>
	/// Encoded with 85 in the same way as currentPlayOverCar.
	/// </summary>
	public static int currentProfectOverCar
	{
		get
		{
			return Config._currentProfectOverCar ^ 85;
		}
		set
		{
			Config._currentProfectOverCar = (value ^ 85);
		}
	}

	/// <summary>
	/// Encoded with 85 in the same way as currentPlayOverCar; Reset sets it to 0 for each run.
	/// </summary>
	public static int GoldByPlaying
	{
		get
		{
			return Config._GoldByPlaying ^ 85;
		}
		set
		{
			Config._GoldByPlaying = (value ^ 85);
		}
	}

	public const int MaxMotoLevel = 5;

	public const float WaitSeconds = 2f;

	public const int showGiftPercentage = 50;

	public const float lodestoneDuration = 18f;

	public const float nitrogenDuration = 10f;

	public const float nitrogenGuangDuration = 3f;

	public const float invincibleDuration = 12f;

	public const float invincibleGuangDuration = 3f;

	public const float nitorgenSpeedRatio = 1.3f;

	public const float missileSpeedRatio = 2.5f;

	public const int EmeraldToGold = 500;

	public const int NitrogenToGold = 1000;

	public const int InvincibleToGold = 600;

	public const int MissileToGold = 200;

	public static float playStartTime;

	public static float saveMeTotlaTime;

	public static float accidentOccurTime;

	public static float accidentOccurPosition;

	public static bool isPlayPaused;

	public static bool isMotoStarted;

	public static bool isFirstPlayLevel1;

	public static float currentPlayTime;

	public static float currentPlayDistance;

	public static float currentPlayScore;

	public static float currentBossDamage;

	private static int _currentPlayOverCar;

	private static int _currentProfectOverCar;

	public static int finishStatus;

	public static int currentCupType;

	private static int _GoldByPlaying;

	public static int prevCamera;

	public static DateTime[] GoldPlayStartTime;

	/// <summary>
	/// Starts as Unknown so the first channelId read triggers the file load.
	/// </summary>
	private static ChannelID androidChannelId = ChannelID.Unknown;

	public static string appVersion = string.Empty;

	public static bool isTestMode = false;

	/// <summary>
	/// Four weights summing to 100.
	/// </summary>
	public static int[] showGiftsRatio = new int[]
	{
		25,
		25,
		25,
		25
	};

	public static int showMotoIndex = 0;

	public static bool showQuit = false;

	public static bool isScoreRanking = false;

	public static int currentLevelPlayCount = 0;

	public static bool isTestDrive = false;

	public static string TestDriveMoto = "MotoName5";

	public static Config.TagStatus TestDriveTag = Config.TagStatus.TagByNormal;

	public static bool isJoystick = false;

	public static int girlIndex = 1;

	public static RaceCategory competitionType = RaceCategory.Normal;

	public static GameComeType comeType = GameComeType.Gold;

	public static DateTime CompetitionPKStartTime = DateTime.MinValue;

	public static int[] gameAwardGold = new int[]
	{
		30000,
		10000,
		5000
	};

	public static int[] gameAwardEmerald = new int[]
	{
		50,
		20,
		10
	};

	public static int successBuyMotoIndex = -1;

	public static bool successBuyMoto = false;

	public static string telNumber1 = "010";

	public static string telNumber2 = "55500000";

	private static int[] _newbiePackage = new int[]
	{
		10925,
		80,
		80,
		80,
		86
	};

	private static int[] _GoldList = new int[]
	{
		957,
		95,
		3053,
		80,
		5085,
		83,
		86
	};

	private static int[,] _Stageproperty = new int[,]
	{
		{
			90,
			3053
		},
		{
			86,
			3053
		},
		{
			80,
			3053
		}
	};

	public static AwardType CurrentAwardType = AwardType.Null;

	public static string AppID = "YOUR_APP_ID";

	private static string _DevicesID = null;

	public static GameMode CurrentMode = GameMode.None;

	public static List<PropType> useItemTypeList = new List<PropType>();

	public static bool isCrash = false;

	public static bool isSaveMe = false;

	public static bool isSetting = false;

	public static bool isAwards = false;

	public static bool isChangeScene = false;

	public static bool isShake = true;

	private static bool _isPlaySound = true;

	public static bool isCameraHorizontal = false;

	public static bool isLeftHandMode = false;

	private static int _currentEmerald = 3;

	public static int currentSavemeCount = 0;

	public static int RateStarCount = 0;

	public static int ComboLoginTimes = 0;

	public static int OverCarCount = 0;

	public static int PerfectOverCarCount = 0;

	public static float GamePlayTotalTime = 0f;

	public static bool isGameOver = false;

	public static string shareUrl = string.Empty;

	public static string[] savemeCustomCounts = null;

	public static float nitrogenMaxSpeed = 0f;

	public static bool isUseItemAndPublicByNitrogen = false;

	public static bool isUseItemAndPublicByInvincible = false;

	public static bool isUseItemAndPublicByLodestone = false;

	public static bool isUseItemAndPublicByTime = false;

	public static int minGold = 10;

	public static int maxGold = 15;

	public static float goldInvetalDistance = 2.5f;

	public static float goldDestoryDuration = 12f;

	public static float goldAddTime = 8f;

	public static bool isUseItem = false;

	public static Vector3 motoPositionInMain = new Vector3(0f, 0f, 6f);

	public static float intervalEmerald = 300f;

	public static float intervalProps = 20f;

	public static bool isEnterGoldRoad = false;

	public static float startPosForGoldRoad = 200f;

	public static float endPosForGoldRoad = 100000f;

	public static bool isTip = false;

	public static int letterCount = 0;

	public static string word = string.Empty;

	/// <summary>
	/// All ten entries are five letters long.
	/// </summary>
	public static string[] words = new string[]
	{
		"speed",
		"motor",
		"racer",
		"drive",
		"wheel",
		"brake",
		"turbo",
		"track",
		"climb",
		"drift"
	};

	public static string currenDailyMissionLetter = string.Empty;

	public static int CompleteDailyMissions = 0;

	public static int seriesDays = 0;

	public static int dailyMissionDays = 0;

	public static List<int> dailyMissionList = new List<int>();

	public static bool isLoadLetter = false;

	/// <summary>
	/// Resource paths. soundPath matches the Sound/ prefix of the clips that BgSoundSys loads.
	/// </summary>
	public class ResourcePath
	{
		public const string motoRoot = "Moto_V2/";

		public const string soundPath = "Sound/";

		public const string CloseCarPath = "CarObject/ClosedCar";

		public const string PickUpCarPath = "CarObject/PickUpCar";

		public const string FreightCarPath = "CarObject/FreightCar";

		public const string FireTruckCarPath = "CarObject/FireTruck";

		public const string PikaCarPath = "CarObject/PikaCar";

		public const string SchoolBusPath = "CarObject/SchoolBus";

		public const string BossPath = "Boss/Boss1/Boss1";

		public const string BossBoomPath = "Boss/BossTianLei/BossBoom";

		public const string invincible = "Props/dunpai";

		public const string nitrogenGift = "Props/PropsGIft/danqi";

		public const string magnetGift = "Props/PropsGIft/xitieshi";

		public const string invincibleGift = "Props/PropsGIft/dunpai";

		public const string emeraldGift = "Props/PropsGIft/baoshi";

		public const string daodan = "Props/PropsGIft/TianLei";

		public const string Paodan = "Props/PropsGIft/fireball";

		public const string baoxiangGift = "Props/PropsGIft/baoxiang";

		public const string jiasudaiGift = "Props/PropsGIft/jiasudai";

		public const string GoldGift = "Props/PropsGIft/biggold";

		public const string road3 = "Roads_V2/ROAD3_Park";
	}

	/// <summary>
	/// Status codes 0 to 3 for a reward: not receivable, receivable, received, ended.
	/// </summary>
	public class RewardDataConfig
	{
		public const int NoReceive = 0;

		public const int CanReceive = 1;

		public const int HasReceived = 2;

		public const int HasEnded = 3;

		public static bool isOnlineXmlParseCompleted;

		public static bool updateRewardCount = false;
	}

	public enum TagStatus
	{
		TagByNormal,
		TagByTest,
		TagByPurchase
	}
}
