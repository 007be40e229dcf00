// Part of the Unity engine stand-in: WWW and WWWForm; a WWW sends a real HTTP request and completes synchronously.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    /// <summary>Form fields for a POST: url-encoded, or multipart when binary data was added.</summary>
    public sealed class WWWForm
    {
        private readonly List<string> m_Names = new List<string>();
        private readonly List<byte[]> m_Values = new List<byte[]>();
        private readonly List<string> m_FileNames = new List<string>();
        private readonly List<string> m_Types = new List<string>();
        private bool m_Multipart;
        private readonly string m_Boundary = "standin-" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }

        public void AddField(string fieldName, string value, Encoding e)
        {
            m_Names.Add(fieldName);
            m_Values.Add(e.GetBytes(value ?? ""));
            m_FileNames.Add(null);
            m_Types.Add("text/plain; charset=\"" + e.WebName + "\"");
        }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            m_Multipart = true;
            m_Names.Add(fieldName);
            m_Values.Add(contents ?? new byte[0]);
            m_FileNames.Add(fileName ?? fieldName + ".dat");
            m_Types.Add(mimeType ?? "application/octet-stream");
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = m_Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                if (!m_Multipart)
                {
                    StringBuilder b = new StringBuilder();
                    for (int i = 0; i < m_Names.Count; i++)
                    {
                        if (i > 0) b.Append('&');
                        b.Append(WWW.EscapeURL(m_Names[i])).Append('=').Append(WWW.EscapeURL(Encoding.UTF8.GetString(m_Values[i])));
                    }
                    return Encoding.UTF8.GetBytes(b.ToString());
                }
                MemoryStream ms = new MemoryStream();
                void W(string s) { byte[] x = Encoding.UTF8.GetBytes(s); ms.Write(x, 0, x.Length); }
                for (int i = 0; i < m_Names.Count; i++)
                {
                    W("--" + m_Boundary + "\r\n");
                    if (m_FileNames[i] == null)
                        W("Content-Disposition: form-data; name=\"" + m_Names[i] + "\"\r\nContent-Type: " + m_Types[i] + "\r\n\r\n");
                    else
                        W("Content-Disposition: form-data; name=\"" + m_Names[i] + "\"; filename=\"" + m_FileNames[i] + "\"\r\nContent-Type: " + m_Types[i] + "\r\n\r\n");
                    ms.Write(m_Values[i], 0, m_Values[i].Length);
                    W("\r\n");
                }
                W("--" + m_Boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }

    /// <summary>
    /// A web request. To keep runs repeatable the request is sent and awaited in the constructor; as in Unity, isDone
    /// (and so a yield on it) turns true no earlier than the next frame. file:// URLs read the local file. A failed request sets error ("404 Not Found", or the connection
    /// failure's message); text and bytes hold the body either way.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = true, UseCookies = false })
        {
            Timeout = TimeSpan.FromSeconds(60)
        };

        private byte[] m_Bytes = new byte[0];
        private string m_Text;
        private string m_Error;
        private Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private AssetBundle m_Bundle;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            m_Frame = Time.frameCount;
            Send(url, postData, headers);
        }

        /// <summary>The frame the request was made in (the answer is there from the next one).</summary>
        private readonly int m_Frame;

        private void Send(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (url == null) throw new ArgumentNullException(nameof(url));
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) || (!url.Contains("://") && File.Exists(url)))
                {
                    string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(url.Substring(7)) : url;
                    if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path);
                    else m_Error = "Couldn't open file " + path;
                    return;
                }
                HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                string contentType = null;
                if (headers != null)
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) { contentType = h.Value; continue; }
                        req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
                }
                using (HttpResponseMessage resp = s_Client.Send(req))
                {
                    m_ResponseHeaders["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    foreach (var h in resp.Headers) m_ResponseHeaders[h.Key] = string.Join(", ", h.Value);
                    foreach (var h in resp.Content.Headers) m_ResponseHeaders[h.Key] = string.Join(", ", h.Value);
                    using (MemoryStream ms = new MemoryStream())
                    {
                        resp.Content.ReadAsStream().CopyTo(ms);
                        m_Bytes = ms.ToArray();
                    }
                    if (!resp.IsSuccessStatusCode)
                        m_Error = (int)resp.StatusCode + " " + (resp.ReasonPhrase ?? resp.StatusCode.ToString());
                }
            }
            catch (HttpRequestException e)
            {
                m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            catch (System.Threading.Tasks.TaskCanceledException)
            {
                m_Error = "Request timeout";
            }
            catch (Exception e) when (e is UriFormatException || e is InvalidOperationException || e is ArgumentException || e is IOException)
            {
                m_Error = e.Message;
            }
        }

        public string url { get; private set; }
        public bool isDone { get { return Time.frameCount != m_Frame; } }
        /// <summary>
        /// Progress here only ever jumps from 0 to 1 on the frame after the request, unlike Unity,
        /// where it reports the share of the download received so far.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        /// <summary>
        /// This is a fixed 1 in this stub, even before the request is done, unlike Unity, which
        /// reports the share of the upload sent so far.
        /// </summary>
        public float uploadProgress { get { return 1f; } }
        public string error { get { return m_Error; } }
        public byte[] bytes { get { return m_Bytes; } }
        public Dictionary<string, string> responseHeaders { get { return m_ResponseHeaders; } }

        public string text
        {
            get
            {
                if (m_Text == null) m_Text = TextAsset.Decode(m_Bytes);
                return m_Text;
            }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                t.LoadImage(m_Bytes);
                return t;
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (m_Bundle == null && m_Error == null) m_Bundle = AssetBundle.LoadFromMemory(m_Bytes);
                return m_Bundle;
            }
        }

        public override bool keepWaiting { get { return !isDone; } }

        /// <summary>
        /// This is an empty body in this stub: it releases nothing, and the response bytes, headers
        /// and any loaded bundle stay reachable. In Unity, Dispose aborts a request still running
        /// and frees its resources.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return s == null ? null : WebUtility.UrlEncode(s); }
        public static string UnEscapeURL(string s) { return s == null ? null : WebUtility.UrlDecode(s); }
    }
}
