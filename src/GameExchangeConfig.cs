/// <summary>
/// Constants for the exchange: the reply error marker, a 16-character code length, and the keys for
/// the five goods counts.
/// </summary>
public class GameExchangeConfig
{
    public const string ResponseError = "ERROR";
    
    public const int ExchangeCodeLength = 16;
    
    public const string GoodsGoldKey = "gold";
    public const string GoodsEmeraldKey = "emerald";
    public const string GoodsMissileKey = "missile";
    public const string GoodsInvincibleKey = "invincible";
    public const string GoodsNitrogenKey = "nitrogen";
}
