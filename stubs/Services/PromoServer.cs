// Stand-in for the cross-promotion server that StartGame names: a local HTTP server for the catalogue and icons in promo/.
using System;
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;

public static class PromoServer
{
    // The host name StartGame uses; WWW sends it to Address instead.
    internal const string HostName = "cn.games.example";
    static readonly object gate = new object();
    static HttpListener listener;

    // Host and port on this machine (setting promo_host, environment variable GAME_PROMO_HOST).
    internal static string Address { get { return Host.Setting("promo_host", "127.0.0.1:8765"); } }

    public static void Start()
    {
        lock (gate)
        {
            if (listener != null) return;
            listener = new HttpListener();
            listener.Prefixes.Add("http://" + Address + "/");
            listener.Start();
            HttpListener serving = listener;
            new Thread(() => Serve(serving)) { IsBackground = true }.Start();
        }
    }

    public static void Stop()
    {
        lock (gate)
        {
            if (listener == null) return;
            listener.Close();
            listener = null;
        }
    }

    // Serves promo/<last part of the path>, adding .json when it has no extension.
    static void Serve(HttpListener serving)
    {
        string dir = Path.Combine(AppContext.BaseDirectory, "promo");
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = serving.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            string name = Path.GetFileName(context.Request.Url.AbsolutePath);
            if (!Path.HasExtension(name)) name += ".json";
            string file = Path.Combine(dir, name);
            try
            {
                using (HttpListenerResponse response = context.Response)
                {
                    if (File.Exists(file))
                    {
                        byte[] body = File.ReadAllBytes(file);
                        response.ContentType = name.EndsWith(".png") ? "image/png" : "application/json";
                        response.ContentLength64 = body.Length;
                        response.OutputStream.Write(body, 0, body.Length);
                    }
                    else
                    {
                        response.StatusCode = 404;
                    }
                }
            }
            catch (Exception)
            {
                // The client went away.
            }
        }
    }
}
