// Stand-in for UnityEngine.WWWForm (an HTTP form): builds a url-encoded body, or a multipart one once binary data is added.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<string> names = new List<string>();
        readonly List<byte[]> values = new List<byte[]>();
        readonly List<bool> binary = new List<bool>();
        readonly string boundary = "form-" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value)
        {
            names.Add(fieldName);
            values.Add(Encoding.UTF8.GetBytes(value ?? string.Empty));
            binary.Add(false);
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public void AddBinaryData(string fieldName, byte[] contents)
        {
            names.Add(fieldName);
            values.Add(contents ?? new byte[0]);
            binary.Add(true);
        }

        bool Multipart
        {
            get { return binary.Contains(true); }
        }

        // The Content-Type header the body needs.
        internal string ContentType
        {
            get { return Multipart ? "multipart/form-data; boundary=" + boundary : "application/x-www-form-urlencoded"; }
        }

        // The request body.
        public byte[] data
        {
            get { return Multipart ? MultipartBody() : UrlEncodedBody(); }
        }

        byte[] UrlEncodedBody()
        {
            var sb = new StringBuilder();
            for (int i = 0; i < names.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append('&');
                }
                sb.Append(WebUtility.UrlEncode(names[i]));
                sb.Append('=');
                sb.Append(WebUtility.UrlEncode(Encoding.UTF8.GetString(values[i])));
            }
            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        byte[] MultipartBody()
        {
            var body = new MemoryStream();
            for (int i = 0; i < names.Count; i++)
            {
                var head = new StringBuilder();
                head.Append("--").Append(boundary).Append("\r\n");
                head.Append("Content-Disposition: form-data; name=\"").Append(names[i]).Append('"');
                if (binary[i])
                {
                    head.Append("; filename=\"").Append(names[i]).Append(".dat\"\r\n");
                    head.Append("Content-Type: application/octet-stream\r\n\r\n");
                }
                else
                {
                    head.Append("\r\nContent-Type: text/plain; charset=utf-8\r\n\r\n");
                }
                Write(body, Encoding.UTF8.GetBytes(head.ToString()));
                Write(body, values[i]);
                Write(body, Encoding.UTF8.GetBytes("\r\n"));
            }
            Write(body, Encoding.UTF8.GetBytes("--" + boundary + "--\r\n"));
            return body.ToArray();
        }

        static void Write(Stream s, byte[] bytes)
        {
            s.Write(bytes, 0, bytes.Length);
        }
    }
}
