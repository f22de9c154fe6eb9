// Stand-in for DevRequest of the outside assembly DRADEVIO.OpenAPISDK.BaseLayer (not to be had):
// DevReqManager listens for the reports a device posts (SOAP over HTTP, or HTTPS with the PEM
// certificate+key at CertificateFile when IsSSL), and hands each parsed message to the handler
// registered for its Body element name and the port it came in on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml;

namespace DRADEVIO.OpenAPISDK.BaseLayer.DevRequest
{
    public delegate void DevRptHandler(object sender, DevReqCallbackArg e);

    public class DevReqCallbackArg : EventArgs
    {
        public XmlDocument OpenAPIMessage;
    }

    public class DevReqManager
    {
        public bool IsSSL;
        public string CertificateFile;
        private int m_TimeOut;      // 秒 (0 = 無制限)
        private readonly Dictionary<string, DevRptHandler> m_Handlers = new Dictionary<string, DevRptHandler>();
        private readonly Dictionary<int, TcpListener> m_Listeners = new Dictionary<int, TcpListener>();

        public void SetCallBackTimeout(int iTimeOut)
        {
            m_TimeOut = iTimeOut;
        }

        public void AddDevReqCallback(string strMessage, DevRptHandler handler, int iPortNum)
        {
            lock (m_Handlers)
            {
                m_Handlers[strMessage + ":" + iPortNum] = handler;
                if (m_Listeners.ContainsKey(iPortNum))
                {
                    return;
                }
                TcpListener listener = new TcpListener(IPAddress.IPv6Any, iPortNum);
                listener.Server.DualMode = true;
                listener.Start();
                m_Listeners[iPortNum] = listener;
                new Thread(() => Listen(listener, iPortNum)) { IsBackground = true }.Start();
            }
        }

        public void DelDevReqCallback(string strMessage, int iPortNum)
        {
            lock (m_Handlers)
            {
                m_Handlers.Remove(strMessage + ":" + iPortNum);
                TcpListener listener;
                if (!m_Handlers.Keys.Any(k => k.EndsWith(":" + iPortNum)) && m_Listeners.TryGetValue(iPortNum, out listener))
                {
                    listener.Stop();
                    m_Listeners.Remove(iPortNum);
                }
            }
        }

        private void Listen(TcpListener listener, int iPortNum)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ => Serve(client, iPortNum));
                }
            }
            catch (SocketException)
            {
                // 停止された
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client, int iPortNum)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    if (m_TimeOut > 0)
                    {
                        stream.ReadTimeout = stream.WriteTimeout = m_TimeOut * 1000;
                    }
                    if (IsSSL)
                    {
                        SslStream ssl = new SslStream(stream);
                        ssl.AuthenticateAsServer(X509Certificate2.CreateFromPemFile(CertificateFile.Replace('\\', Path.DirectorySeparatorChar)));
                        stream = ssl;
                    }

                    // ヘッダ
                    StringBuilder header = new StringBuilder();
                    while (!header.ToString().EndsWith("\r\n\r\n"))
                    {
                        int b = stream.ReadByte();
                        if (b < 0)
                        {
                            return;
                        }
                        header.Append((char)b);
                    }
                    int length = 0;
                    foreach (string line in header.ToString().Split("\r\n"))
                    {
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        {
                            length = int.Parse(line.Substring(15).Trim());
                        }
                    }
                    byte[] body = new byte[length];
                    stream.ReadExactly(body, 0, length);

                    string status;
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(Encoding.UTF8.GetString(body));
                        XmlNode message = doc.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].FirstChild;
                        DevRptHandler handler;
                        lock (m_Handlers)
                        {
                            m_Handlers.TryGetValue(message.LocalName + ":" + iPortNum, out handler);
                        }
                        if (handler == null)
                        {
                            status = "404 Not Found";
                        }
                        else
                        {
                            handler(this, new DevReqCallbackArg { OpenAPIMessage = doc });
                            status = "200 OK";
                        }
                    }
                    catch (Exception)
                    {
                        status = "500 Internal Server Error";
                    }
                    byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                    stream.Write(answer, 0, answer.Length);
                    stream.Flush();
                }
                catch (Exception)
                {
                    // 接続の異常はその接続のみ破棄
                }
            }
        }
    }
}
