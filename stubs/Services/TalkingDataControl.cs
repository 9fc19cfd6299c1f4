// Stand-in for the analytics service: each call only logs its event.
using UnityEngine;

public static class TalkingDataControl
{
    public static void TDMissionBengin(string mission)
    {
        Debug.Log("TD mission begin: " + mission);
    }

    public static void TDMissionFailed(string mission, string cause)
    {
        Debug.Log("TD mission failed: " + mission + ", " + cause);
    }

    public static void TDAccount(int missionId)
    {
        Debug.Log("TD account: " + missionId);
    }

    public static void TDVirtualCurrencyPurchase(string item, int count, double price)
    {
        Debug.Log("TD purchase: " + item + " x" + count + " for " + price);
    }

    public static void TDReward(int count, System.Enum rewardType, System.Enum propType)
    {
        Debug.Log("TD reward: " + count + " " + propType + " (" + rewardType + ")");
    }
}
