// Stand-in for the billing service: answers unpaid unless a test says otherwise.
using UnityEngine;

public static class Billing
{
    static bool paid;

    public static void Pay(string productName, int price, System.Action<bool> onResult)
    {
        Debug.Log("Billing: " + productName + " " + price + (paid ? " paid" : " unpaid"));
        onResult(paid);
    }

    public static void AnswerPaidForTest(bool paid)
    {
        Billing.paid = paid;
    }
}
