/*
 * Tests the exchange-code lookup against a local ExchangeServer. Its URL is handed to GameExchange
 * through the EXCHANGE_URL environment variable, and each test may point that variable elsewhere
 * before a call. The server records every request as a pair of a method number and a code, so
 * tests can check what was sent. The constructor starts the server, and disposal clears the
 * variable and stops the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class ExchangeTests : GameTest, IDisposable
{
    readonly ExchangeServer server = new ExchangeServer();

    public ExchangeTests()
    {
        server.Start();
        Environment.SetEnvironmentVariable("EXCHANGE_URL", server.Url);
    }

    /// <summary>
    /// This is an explicit implementation, so xUnit's disposal runs it. It then calls
    /// GameTest.Dispose, which deletes this test's data folder.
    /// </summary>
    void IDisposable.Dispose()
    {
        Environment.SetEnvironmentVariable("EXCHANGE_URL", null);
        server.Dispose();
        Dispose();
    }

    [Fact]
    public void AKnownCodeGrantsItsGoodsOnceAndAnUnknownOneOrAReplyOfAnotherShapeNothing()
    {
        // The five goods 700, 9, 4, 2 and 6 come back in the Hashtable as strings, each under its
        // own GameExchangeConfig key.
        server.Add("TESTCODE00000001", 700, 9, 4, 2, 6);
        Hashtable h = GameExchange.GetExchangeCode("app", "dev", "TESTCODE00000001");
        Assert.Equal("700", h[GameExchangeConfig.GoodsGoldKey]);
        Assert.Equal("9", h[GameExchangeConfig.GoodsEmeraldKey]);
        Assert.Equal("4", h[GameExchangeConfig.GoodsNitrogenKey]);
        Assert.Equal("2", h[GameExchangeConfig.GoodsInvincibleKey]);
        Assert.Equal("6", h[GameExchangeConfig.GoodsMissileKey]);
        // A code already granted gives null on its second lookup.
        Assert.Null(GameExchange.GetExchangeCode("app", "dev", "TESTCODE00000001"));
        Assert.Null(GameExchange.GetExchangeCode("app", "dev", "UNKNOWNCODE00000"));
        // The third recorded request is the unknown code, sent with method number "1".
        Assert.Equal(new KeyValuePair<string, string>("1", "UNKNOWNCODE00000"), server.Requests[2]);

        string reply = Path.Combine(Application.persistentDataPath, "exchange");
        Directory.CreateDirectory(Application.persistentDataPath);
        // The lookup now reads a file URI: its reply is the file named "exchange" in the data
        // folder. Both an ERROR status and an object without the expected fields give null.
        Environment.SetEnvironmentVariable("EXCHANGE_URL", new Uri(Application.persistentDataPath).AbsoluteUri);
        foreach (string text in new[] { "{\"status\":\"ERROR\",\"codes\":[\"X\"]}", "{\"a\":1,\"b\":2,\"c\":3,\"d\":4,\"e\":5,\"goods\":\"100-5\"}" })
        {
            File.WriteAllText(reply, text);
            Assert.Null(GameExchange.GetExchangeCode("app", "dev", "TESTCODE00000001"));
        }
    }

    [Fact]
    public void WithNoServerListeningItGivesNullWithinItsTimeout()
    {
        using ExchangeServer idle = new ExchangeServer();
        // idle is never started, so nothing answers at its URL. Both calls together must give up
        // within 12000 ms, and the fixture's server must record nothing.
        Environment.SetEnvironmentVariable("EXCHANGE_URL", idle.Url);
        Stopwatch w = Stopwatch.StartNew();
        Assert.Null(GameExchange.GetExchangeCode("app", "dev", "MOTOPROP00000003"));
        Assert.Null(GameExchange.PostExchangeCode("app", "dev", "MOTOPROP00000003"));
        Assert.True(w.ElapsedMilliseconds < 12000);
        Assert.Empty(server.Requests);
    }

    [Fact]
    public void PostExchangeCodeSendsMethodTwoAndReturnsNull()
    {
        server.Add("MOTOPROP00000003", 500, 5, 2, 1, 3);
        Assert.Null(GameExchange.PostExchangeCode("app", "dev", "MOTOPROP00000003"));
        // A post records exactly one request, with method number "2".
        Assert.Equal(new[] { new KeyValuePair<string, string>("2", "MOTOPROP00000003") }, server.Requests);
    }
}
