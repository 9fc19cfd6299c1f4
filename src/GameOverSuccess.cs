using UnityEngine;

/// <summary>
/// The success panel of the result page; shows the cup of the race's ranking.
/// </summary>
public class GameOverSuccess : MonoBehaviour
{
    public static int ranking;

    static string[] cupNames = { "mode_cup_gold", "mode_cup_silver", "mode_cup_copper" };

    void OnEnable()
    {
        transform.FindChild("Cup").GetComponent<UISprite>().spriteName = ranking < cupNames.Length ? cupNames[ranking] : "mode_icon_cup";
    }
}
