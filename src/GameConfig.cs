/*
 * Holds the game's fixed tables of scenes, modes, bikes and packs as static objects, and turns the
 * player's progress into properties over PlayerGameStatusSys keys built from those rows. Each
 * table has a CurrentIndex that the pages set; SceneMode builds result views for the current scene
 * on every access, and GoldCupCount and IsUnlocked read those saved rankings.
 */
using UnityEngine;

/// <summary>
/// The game's tables in code; the values that change are saved through PlayerGameStatusSys and
/// flushed by the callers.
/// </summary>
public static class GameConfig
{
    public static SceneTable Scenes = new SceneTable();

    public static ModeTable Modes = new ModeTable();

    public static SceneModeTable SceneMode = new SceneModeTable();

    public static MotoTable Motos = new MotoTable();

    public static ProductTable Products = new ProductTable();
}

public class ConfigTable<T>
{
    protected T[] items;

    /// <summary>
    /// Current indexes items with it, so it must stay below Count.
    /// </summary>
    public int CurrentIndex;

    public T this[int index] { get { return items[index]; } }

    public int Count { get { return items.Length; } }

    public T Current { get { return items[CurrentIndex]; } }
}

public class SceneTable : ConfigTable<SceneAttribute>
{
    public SceneTable()
    {
        // Row order is the scene index; DataKey, not the index, names the save keys.
        items = new SceneAttribute[]
        {
            new SceneAttribute("Scene1", 0, 0),
            new SceneAttribute("Scene2", 50000, 3),
            new SceneAttribute("Scene3", 80000, 8),
            new SceneAttribute("Scene4", 120000, 14)
        };
    }

    /// <summary>
    /// Results with ranking 0 over every scene and mode.
    /// </summary>
    public int GoldCupCount
    {
        get
        {
            // Counts cups only at ranking 0, over 4 scenes times 6 modes, so at most 24; unplayed
            // results default to 5 and never count.
            int count = 0;
            foreach (SceneAttribute scene in items)
            {
                for (int i = 0; i < GameConfig.Modes.Count; i++)
                {
                    // Builds a view per scene directly, since SceneMode only covers the current
                    // scene.
                    if (new SceneModeAttribute(scene, i).Ranking == 0)
                    {
                        count++;
                    }
                }
            }
            return count;
        }
    }
}

public class SceneAttribute
{
    public string DataKey;

    public int Price;

    public int UnLockCupCount;

    public SceneAttribute(string dataKey, int price, int unLockCupCount)
    {
        DataKey = dataKey;
        Price = price;
        UnLockCupCount = unLockCupCount;
    }

    public bool Unlocked
    {
        // Enum plus string gives a key such as SceneUnlockedScene2.
        get { return PlayerGameStatusSys.GetBool(GameDataKey.SceneUnlocked + DataKey); }
        set { PlayerGameStatusSys.SetBool(GameDataKey.SceneUnlocked + DataKey, value); }
    }
}

public class ModeTable : ConfigTable<ModeAttribute>
{
    /// <summary>
    /// Row order gives each mode's index, which saved rankings and scores, the Sprite grid and mode
    /// unlocking all use.
    /// </summary>
    public ModeTable()
    {
        // Timed modes rank by seconds taken, the others by the amount reached.
        items = new ModeAttribute[]
        {
            new ModeAttribute(ModeType.Distance, 3000, 120, 60, 80, 100),
            new ModeAttribute(ModeType.Score, 5000, 0, 20000, 12000, 5000),
            new ModeAttribute(ModeType.OverCar, 30, 90, 45, 60, 75),
            new ModeAttribute(ModeType.PerfectOverCar, 10, 0, 30, 20, 10),
            new ModeAttribute(ModeType.Gold, 300, 0, 1000, 600, 300),
            new ModeAttribute(ModeType.Boss, 100, 180, 90, 120, 150)
        };
    }

    public ModeType CurrentType { get { return Current.Type; } }
}

public class ModeAttribute
{
    public ModeType Type;

    public int FinishCondation;

    /// <summary>
    /// Seconds, or 0 for an untimed mode.
    /// </summary>
    public int TimeLimit;

    public int[] Rank;

    public ModeAttribute(ModeType type, int finishCondation, int timeLimit, params int[] rank)
    {
        Type = type;
        FinishCondation = finishCondation;
        TimeLimit = timeLimit;
        // Each row passes three values, so Rank holds three entries.
        Rank = rank;
    }

    /// <summary>
    /// Localization keys such as ModeDistance and ModeDistanceDesc.
    /// </summary>
    public string Name { get { return Localization.Get("Mode" + Type); } }

    public string Desc { get { return Localization.Get("Mode" + Type + "Desc"); } }
}

/// <summary>
/// Results of the current scene, by mode.
/// </summary>
public class SceneModeTable
{
    /// <summary>
    /// A new view on each access, tied to the scene that is current at that moment.
    /// </summary>
    public SceneModeAttribute this[int mode] { get { return new SceneModeAttribute(GameConfig.Scenes.Current, mode); } }

    public SceneModeAttribute Current { get { return this[GameConfig.Modes.CurrentIndex]; } }
}

public class SceneModeAttribute
{
    SceneAttribute scene;

    int mode;

    public SceneModeAttribute(SceneAttribute scene, int mode)
    {
        this.scene = scene;
        this.mode = mode;
    }

    /// <summary>
    /// 0 to 2 are the cups, 3 finished without a cup, 4 failed, 5 not played.
    /// </summary>
    public int Ranking
    {
        // Key example: Scene2 in mode 1 is ModeRankingScene21; with no save the ranking is 5.
        get { return PlayerGameStatusSys.GetInt(GameDataKey.ModeRanking + scene.DataKey + mode, 5); }
        set { PlayerGameStatusSys.SetInt(GameDataKey.ModeRanking + scene.DataKey + mode, value); }
    }

    public int Score
    {
        get { return PlayerGameStatusSys.GetInt(GameDataKey.ModeScore + scene.DataKey + mode); }
        set { PlayerGameStatusSys.SetInt(GameDataKey.ModeScore + scene.DataKey + mode, value); }
    }

    /// <summary>
    /// Mode 0 is always open; mode n opens once mode n-1 has ranking 0 to 3, finished with or
    /// without a cup, and stays closed after only a failure (4) or no play (5).
    /// </summary>
    public bool IsUnlocked { get { return mode == 0 || new SceneModeAttribute(scene, mode - 1).Ranking <= 3; } }
}

public class MotoTable : ConfigTable<MotoAttribute>
{
    public MotoTable()
    {
        // Arguments are index, NitrogenTime, GoldNum and MissileNum in that order.
        items = new MotoAttribute[]
        {
            new MotoAttribute(0, 10, 0, 1),
            new MotoAttribute(1, 11, 0, 1),
            new MotoAttribute(2, 12, 5, 1),
            new MotoAttribute(3, 13, 10, 2),
            new MotoAttribute(4, 15, 15, 3)
        };
    }
}

public class MotoAttribute
{
    int index;

    public int NitrogenTime;

    public int GoldNum;

    public int MissileNum;

    public MotoAttribute(int index, int nitrogenTime, int goldNum, int missileNum)
    {
        this.index = index;
        NitrogenTime = nitrogenTime;
        GoldNum = goldNum;
        MissileNum = missileNum;
    }

    /// <summary>
    /// The model's name under Config.ResourcePath.motoRoot.
    /// </summary>
    public string Name { get { return "MotoName" + (index + 1); } }

    public bool Unlocked
    {
        // Defaults to true only for index 0, so the first bike is unlocked without any save; key
        // example MotoUnlocked0.
        get { return PlayerGameStatusSys.GetBool(GameDataKey.MotoUnlocked.ToString() + index, index == 0); }
        set { PlayerGameStatusSys.SetBool(GameDataKey.MotoUnlocked.ToString() + index, value); }
    }
}

public class ProductTable
{
    /// <summary>
    /// Rows follow ProductType order, as the indexer casts the type to an index.
    /// </summary>
    ProductAttribute[] items = new ProductAttribute[]
    {
        new ProductAttribute(ProductType.GiftBeginner, 20000, 20, 6),
        new ProductAttribute(ProductType.GiftMiddle, 50000, 50, 12),
        new ProductAttribute(ProductType.GiftSuper, 100000, 100, 20),
        new ProductAttribute(ProductType.GiftSilver, 150000, 150, 30)
    };

    public int GoldCount
    {
        get { return PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString()); }
        set { PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(), value); }
    }

    public int EmeraldCount
    {
        get { return PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString()); }
        set { PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(), value); }
    }

    public ProductAttribute this[ProductType type] { get { return items[(int)type]; } }

    /// <summary>
    /// The cheapest pack that covers what is missing for gold and emerald, or null.
    /// </summary>
    public ProductAttribute GetProduct(int gold, int emerald)
    {
        ProductAttribute result = null;
        foreach (ProductAttribute product in items)
        {
            // What is missing is the wanted amount minus the saved count; when the player already
            // holds enough it is zero or below and any pack covers it. Strict less-than keeps the
            // earlier row on equal prices, and null comes back when no pack covers both.
            if (product.Gold >= gold - GoldCount && product.Emerald >= emerald - EmeraldCount && (result == null || product.Price < result.Price))
            {
                result = product;
            }
        }
        return result;
    }
}
