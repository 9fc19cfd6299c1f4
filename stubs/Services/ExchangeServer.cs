// Stand-in for the exchange-code server: answers GameExchange's form posts on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class ExchangeServer : IDisposable
{
    public readonly string Url;
    public readonly List<KeyValuePair<string, string>> Requests = new List<KeyValuePair<string, string>>();

    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, string> codes = new Dictionary<string, string>();
    readonly HashSet<string> used = new HashSet<string>();

    public ExchangeServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port;
        listener.Prefixes.Add(Url + "/");
    }

    public void Add(string code, int gold, int emerald, int nitrogen, int invincible, int missile)
    {
        lock (codes)
        {
            codes[code] = gold + "-" + emerald + "-" + nitrogen + "-" + invincible + "-" + missile;
        }
    }

    public void Start()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        if (listener.IsListening)
        {
            listener.Stop();
        }
    }

    public void Dispose()
    {
        Stop();
        listener.Close();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            try
            {
                HttpListenerContext context = listener.GetContext();
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                Dictionary<string, string> form = new Dictionary<string, string>();
                foreach (string pair in body.Split('&'))
                {
                    int eq = pair.IndexOf('=');
                    if (eq > 0)
                    {
                        form[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' ')).Replace(",", "");
                    }
                }
                byte[] reply = Encoding.UTF8.GetBytes(Answer(form));
                context.Response.ContentType = "text/plain";
                context.Response.ContentLength64 = reply.Length;
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
            catch
            {
            }
        }
    }

    string Answer(Dictionary<string, string> form)
    {
        string method, appId, deviceId, code, goods;
        form.TryGetValue("method", out method);
        form.TryGetValue("appId", out appId);
        form.TryGetValue("deviceId", out deviceId);
        form.TryGetValue("code", out code);
        lock (Requests)
        {
            Requests.Add(new KeyValuePair<string, string>(method, code));
        }
        lock (codes)
        {
            if ((method != "1" && method != "2") || code == null || !codes.TryGetValue(code, out goods) || !used.Add(code))
            {
                return "{\"status\":\"ERROR\"}";
            }
        }
        return "{\"status\":\"OK\",\"method\":\"" + method + "\",\"appId\":\"" + appId + "\",\"deviceId\":\"" + deviceId + "\",\"code\":\"" + code + "\",\"goods\":\"" + goods + "\"}";
    }
}
