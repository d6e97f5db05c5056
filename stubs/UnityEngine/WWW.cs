// Stand-in for Unity's WWW: a real HTTP GET in the background; the promotion server's host name is pointed at this machine (setting promo_host).
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        byte[] bytes = new byte[0];
        Texture2D tex;
        volatile bool done;

        public WWW(string url)
        {
            System.Uri uri = new System.Uri(url);
            if (uri.Host == PromoServer.HostName)
            {
                url = uri.Scheme + "://" + PromoServer.Address + uri.PathAndQuery;
            }
            Task.Run(async () =>
            {
                try
                {
                    bytes = await client.GetByteArrayAsync(url);
                }
                catch (Exception e)
                {
                    Host.Log("WWW " + url + " failed: " + e.Message);
                }
                done = true;
            });
        }

        public bool isDone { get { return done; } }

        public override bool keepWaiting { get { return !done; } }

        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public Texture2D texture
        {
            get
            {
                if (tex == null)
                {
                    tex = Texture2D.FromPng(bytes);
                }
                return tex;
            }
        }

        // Lets go of the downloaded bytes; a texture already made stays with its sprite.
        public void Dispose()
        {
            bytes = new byte[0];
            tex = null;
        }
    }
}
