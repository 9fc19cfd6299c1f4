/*
 * Describes a pack of gold and emerald with a price, and buys it through Billing, adding the pack
 * to GameConfig.Products when the payment succeeds.
 */
using System;
using UnityEngine;

public class ProductAttribute
{
    public ProductType Type;

    public int Gold;

    public int Emerald;

    public int Price;

    public ProductAttribute(ProductType type, int gold, int emerald, int price)
    {
        Type = type;
        Gold = gold;
        Emerald = emerald;
        Price = price;
    }

    /// <summary>
    /// The name is looked up on each read from the product type's enum name, and this same string
    /// is what Billing receives.
    /// </summary>
    public string Name { get { return Localization.Get(Type.ToString()); } }

    /// <summary>
    /// Hands the purchase to Billing; a paid one adds the pack's gold and emerald and is saved.
    /// </summary>
    public void Pay(Action success, Action fail, Action cancel)
    {
        Billing.Pay(Name, Price, paid =>
        {
            if (paid)
            {
                GameConfig.Products.GoldCount += Gold;
                GameConfig.Products.EmeraldCount += Emerald;
                // PlayerPrefs are saved right after both counts change, before success is called.
                PlayerGameStatusSys.Flush();
                // success and fail are optional; each is called only when it is not null.
                if (success != null)
                {
                    success();
                }
            }
            else if (fail != null)
            {
                fail();
            }
        });
    }
}
