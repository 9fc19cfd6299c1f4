/*
 * Redeems exchange codes over HTTP using Unity's WWW class. GetExchangeCode and PostExchangeCode
 * build the same four parameters, differing only in the method value and the request type, and
 * pass them to HttpResponse, which picks the matching helper. Each helper first resolves the host
 * by DNS, then starts the request and blocks the calling thread, polling every 500 ms until the
 * request finishes or the shared timeout passes. An empty reply becomes null, and only a Get reply
 * goes on to JsonParse, which turns it into a table of five goods counts.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class GameExchange
{
    /// <summary>
    /// Request limit in milliseconds, shared by both request helpers and compared with the
    /// wall-clock time since the request started.
    /// </summary>
    static int timeout = 12000;
    
    /// <summary>
    /// Read on each use, so a change to EXCHANGE_URL takes effect on the next request; when the
    /// variable is unset, the fixed base address is used.
    /// </summary>
    static string URLConvert { get { return Environment.GetEnvironmentVariable("EXCHANGE_URL") ?? "https://exchange.example"; } }
    
    /// <summary>
    /// Sends method 1 and parses the reply into goods counts; returns null on network failure, an
    /// error reply, an empty reply or a reply of another shape.
    /// </summary>
    public static Hashtable GetExchangeCode(string appId, string deviceId, string code)
    {
        Hashtable parameters = new Hashtable();
        string url = URLConvert + "/exchange";
        parameters.Add("method", "1");
        parameters.Add("appId", appId);
        parameters.Add("deviceId", deviceId);
        parameters.Add("code", code);
        
        return HttpResponse(url, MethodType.Get, parameters);
    }
    
    /// <summary>
    /// Sends the same parameters as GetExchangeCode but with method 2, through the Post path;
    /// HttpResponse only parses Get replies, so this returns null even when the server answers.
    /// </summary>
    public static Hashtable PostExchangeCode(string appId, string deviceId, string code)
    {
        Hashtable parameters = new Hashtable();
        string url = URLConvert + "/exchange";
        parameters.Add("method", "2");
        parameters.Add("appId", appId);
        parameters.Add("deviceId", deviceId);
        parameters.Add("code", code);

        return HttpResponse(url, MethodType.Post, parameters);
    }
    
    /// <summary>
    /// An empty string from the helpers covers DNS failure, timeout, a caught exception and an
    /// empty body alike, and all of them come back from here as null.
    /// </summary>
    private static Hashtable HttpResponse(string url, MethodType type, Hashtable parameters)
    {
        string httpResult = string.Empty;
        if (type == MethodType.Get)
        {
            httpResult = CreateGetHttpResponse(url, parameters, timeout);
        }
        else
        {
            //USE WWW FORM
            httpResult = CreatePostHttpResponse(url, parameters, timeout);
        }

        if (string.IsNullOrEmpty(httpResult))
        {
            return null;
        }

        Debug.Log("httpResult: " + httpResult);

        // Only Get replies are parsed; a Post reply is logged above and then dropped.
        if (type == MethodType.Get)
        {
            return JsonParse(httpResult);
        }
        else
        {
            return null;
        }
    }
    
    //USE WWW Form
    private static string CreatePostHttpResponse(string url, Hashtable parameters, int timeout)
    {
        // Returns the reply text, or an empty string when the host cannot be resolved, the request
        // throws, or it does not finish within timeout milliseconds.
        string responseContent = string.Empty;
        
        try
        {
            // The DNS lookup only checks that the host resolves before any request is made; an
            // invalid url or a failed lookup throws here and is caught below, giving an empty
            // result. The first address is logged, but the request still goes to the url by name.
            Uri uri = new Uri(url);
            System.Net.IPAddress[] addr = System.Net.Dns.GetHostAddresses(uri.Host);
            
            if (addr.Length == 0)
            {
                Debug.Log("CreatePostHttpResponse cannot find: " + uri.Host);
                return responseContent;
            }
            else
            {
                Debug.Log("CreatePostHttpResponse try to reach: " + addr[0].ToString());
                Debug.Log("CreatePostHttpResponse found: " + uri.Host);
            }
        }
        catch (Exception e)
        {
            Debug.Log("CreatePostHttpResponse failed: " + e.Message);
            return responseContent;
        }
        
        // Every value is sent as its ToString text; the foreach casts each key to string, so keys
        // must be strings.
        WWWForm form = new WWWForm();
        foreach (string key in parameters.Keys) {
            form.AddField(key, parameters[key].ToString());
        }
        
        DateTime startTime = DateTime.Now;
        
        try
        {
            WWW www = new WWW(url, form);
            Debug.Log("url: " + www.url);
            
            // The wait happens on the calling thread: elapsed time is checked before each 500 ms
            // sleep, so with the 12000 ms limit a slow request is abandoned after at most about
            // 12.5 seconds.
            while (!www.isDone) {
                if ((DateTime.Now - startTime).TotalMilliseconds > timeout) {
                    Debug.Log("CreatePostHttpResponse time out: " + (DateTime.Now - startTime).TotalMilliseconds);
                    return responseContent;
                }
                
                System.Threading.Thread.Sleep(500);
            }
            
            responseContent = www.text;
        }
        catch (Exception e)
        {
            Debug.Log("CreatePostHttpResponse error: " + e.Message);
        }
        
        return responseContent;
    }
    
    /// <summary>
    /// Follows the same resolve-then-poll steps and empty-string failures as the Post helper,
    /// except that parameters may be null here, in which case the bare url is requested with no
    /// form.
    /// </summary>
    private static string CreateGetHttpResponse(string url, Hashtable parameters, int timeout)
    {
        string responseContent = string.Empty;
        
        try
        {
            Uri uri = new Uri(url);
            System.Net.IPAddress[] addr = System.Net.Dns.GetHostAddresses(uri.Host);
            
            if (addr.Length == 0)
            {
                Debug.Log("CreateGetHttpResponse cannot find: " + uri.Host);
                return responseContent;
            }
            else
            {
                Debug.Log("CreateGetHttpResponse try to reach: " + addr[0].ToString());
                Debug.Log("CreateGetHttpResponse found: " + uri.Host);
            }
        }
        catch (Exception e)
        {
            Debug.Log("CreateGetHttpResponse failed: " + e.Message);
            return responseContent;
        }
        
        DateTime startTime = DateTime.Now;
        
        try
        {
            WWW www = null;
            
            if (parameters != null)
            {
                WWWForm form = new WWWForm();
                foreach (string key in parameters.Keys) {
                    form.AddField(key, parameters[key].ToString());
                }
                
                www = new WWW(url, form);
            }
            else
            {
                www = new WWW(url);
            }
            
            while (!www.isDone) {
                if ((DateTime.Now - startTime).TotalMilliseconds > timeout) {
                    Debug.Log("CreateGetHttpResponse time out: " + (DateTime.Now - startTime).TotalMilliseconds);
                    return responseContent;
                }
                
                System.Threading.Thread.Sleep(500);
            }
            
            responseContent = www.text;
        }
        catch (Exception e)
        {
            Debug.Log("CreateGetHttpResponse error: " + e.Message);
        }
        
        return responseContent;
    }
    
    /// <summary>
    /// Works on the raw text with string splitting, so a brace, comma or colon inside any value
    /// shifts the fields it finds.
    /// </summary>
    private static Hashtable JsonParse(string jsonStr)
    {
        Hashtable responseHash = new Hashtable();
        
        int indexToListStart = jsonStr.LastIndexOf("[");
        int indexToListEnd = jsonStr.LastIndexOf("]");
        // A reply counts as an error only when it has no square bracket at all and contains the
        // ResponseError marker; a reply with a bracket goes on to field parsing even if it
        // contains the marker.
        if (indexToListStart == -1 && indexToListEnd == -1 && jsonStr.Contains(GameExchangeConfig.ResponseError))
        {
            return null;
        }
        else
        {
            jsonStr = jsonStr.Replace("{", string.Empty).Replace("}", string.Empty);
            string[] fields = jsonStr.Split(new char[] { ',' });
            // Assumes the sixth comma-separated field holds the goods as dash-separated counts,
            // e.g. "100-5-2-1-3" gives gold 100, emerald 5, nitrogen 2, invincible 1, missile 3.
            // Any other shape gives null.
            if (fields.Length < 6)
            {
                return null;
            }
            // A field of the form name:"100-5-2-1-3" splits at the colon; only the part after the
            // first colon is used, with its quotes removed next.
            string[] goodsField = fields[5].Split(new char[] { ':' });
            if (goodsField.Length < 2)
            {
                return null;
            }
            goodsField[1] = goodsField[1].Replace("\"", string.Empty);
            
            string[] goodsNum = goodsField[1].Split(new char[] { '-' });
            if (goodsNum.Length < 5)
            {
                return null;
            }
            // Counts are stored as strings, not numbers, and any dash-separated parts after the
            // fifth are ignored.
            responseHash.Add(GameExchangeConfig.GoodsGoldKey, goodsNum[0]);
            responseHash.Add(GameExchangeConfig.GoodsEmeraldKey, goodsNum[1]);
            responseHash.Add(GameExchangeConfig.GoodsNitrogenKey, goodsNum[2]);
            responseHash.Add(GameExchangeConfig.GoodsInvincibleKey, goodsNum[3]);
            responseHash.Add(GameExchangeConfig.GoodsMissileKey, goodsNum[4]);
        }
        return responseHash;
    }
}
