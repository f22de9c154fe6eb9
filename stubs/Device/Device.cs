// Stand-in for the multi-function printer (the device): serves the SDK's SOAP operations over HTTP
// from an XML state file, keeps changes in memory, and posts job reports to the destinations the
// SDK registers. Lines on standard input: "job ID TYPE [DRIVERJOBID]" adds a job, "end ID" finishes it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace DeviceStandIn
{
    public class DeviceFault : Exception
    {
        public string Code;
        public DeviceFault(string code, string detail) : base(detail) { Code = code; }
    }

    public class Device
    {
        private static readonly XNamespace SOAP_ENV = "http://schemas.xmlsoap.org/soap/envelope/";
        private readonly XElement m_State;
        private readonly HttpListener m_Listener = new HttpListener();
        private readonly List<XElement> m_Abbr = new List<XElement>();
        private readonly XElement m_Apps = new XElement("Apps");
        private int m_NextIndex = 1;
        private bool m_LoggedIn, m_Locked;
        private XElement m_JobIdDest, m_EventDest;

        public Device(string stateFile)
        {
            m_State = XElement.Load(stateFile);
        }

        public void Start(int port)
        {
            m_Listener.Prefixes.Add("http://*:" + port + "/");
            m_Listener.Start();
            new Thread(() =>
            {
                while (m_Listener.IsListening)
                {
                    try
                    {
                        Serve(m_Listener.GetContext());
                    }
                    catch (HttpListenerException)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_Listener.Close();
        }

        private void Serve(HttpListenerContext ctx)
        {
            XElement body;
            XElement req = XDocument.Load(ctx.Request.InputStream).Root.Element(SOAP_ENV + "Body").Elements().First();
            string op = req.Name.LocalName;
            try
            {
                XElement result;
                lock (m_State)
                {
                    result = Handle(op, req);
                }
                body = new XElement(op + "Response", result == null ? null : new XElement(result));
                Console.WriteLine(op + ": OK");
            }
            catch (DeviceFault f)
            {
                body = new XElement(SOAP_ENV + "Fault", new XElement("faultcode", "s:Server"),
                                    new XElement("faultstring", f.Code), new XElement("detail", f.Message));
                ctx.Response.StatusCode = 500;
                Console.WriteLine(op + ": " + f.Code + " " + f.Message);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(Envelope(body));
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private static string Envelope(XElement body)
        {
            return new XElement(SOAP_ENV + "Envelope", new XAttribute(XNamespace.Xmlns + "s", SOAP_ENV),
                                new XElement(SOAP_ENV + "Body", body)).ToString(SaveOptions.DisableFormatting);
        }

        private static XElement Renamed(string name, XElement e)
        {
            return new XElement(name, e.Elements());
        }

        private XElement Handle(string op, XElement req)
        {
            switch (op)
            {
                case "Login":
                    XElement auth = req.Element("cLoginInf").Element("LoginAuthInf");
                    XElement accounts = m_State.Element("Accounts");
                    foreach (string kind in new[] { "User", "Track" })
                    {
                        if ((bool)auth.Element(kind + "Enable") && !accounts.Elements(kind).Any(a => XNode.DeepEquals(a, auth.Element(kind))))
                        {
                            throw new DeviceFault("ER_NOT_REGSTER", kind + " name or password is not registered");
                        }
                    }
                    m_LoggedIn = true;
                    return new XElement("cLoginOPData", new XElement("TrackGUICloseCode", "OK"), new XElement("UserGUICloseCode", "OK"), auth);
                case "Logout":
                    if (!m_LoggedIn) throw new DeviceFault("ER_INVAILD_OPERATION", "nobody is logged in");
                    m_LoggedIn = false;
                    return null;
                case "Enter_DeviceLock":
                case "Exit_DeviceLock":
                    if (m_Locked == (op == "Enter_DeviceLock")) throw new DeviceFault("ER_INVAILD_OPERATION", "the panel is already " + (m_Locked ? "locked" : "unlocked"));
                    m_Locked = !m_Locked;
                    return null;
                case "Regist_Abbr":
                    m_Abbr.Add(req.Element("cRegistAbbrIPData").Element("Abbr"));
                    return new XElement("cRegistAbbrOPData", new XElement("AbbrNo", m_Abbr.Count));
                case "DevPanel_SetDeviceSetting":
                    XElement setting = new XElement("cDevPanelDeviceSettingOPData", req.Element("cDevPanelDeviceSettingIPData").Element("DeviceSetting"));
                    m_State.Element("DevPanel_GetDeviceSetting").ReplaceNodes(setting);
                    return setting;
            }
            if (op.StartsWith("DevPanel_") && op.Contains("App"))
            {
                return HandleApp(op, req);
            }
            if (op.Contains("Job") || op == "Reserve_EventReport")
            {
                return HandleJob(op, req);
            }

            // 状態ファイルの項目を返す(入力があれば番号の一致する項目)
            XElement section = m_State.Element(op);
            if (section == null) throw new DeviceFault("ER_NO_SUPPORT_OPERATION", op + " is not supported");
            XElement key = req.Elements().FirstOrDefault();
            if (key == null) return section.Elements().First();
            XElement entry = section.Elements().FirstOrDefault(e => e.Elements().First().Value == key.Elements().First().Value);
            if (entry == null) throw new DeviceFault("ER_NONEXISTENT", "no entry " + key.Elements().First().Value);
            return entry;
        }

        private XElement HandleApp(string op, XElement req)
        {
            if (op == "DevPanel_SetAppScreen")
            {
                XElement info = Renamed("AppInfo", req.Element("cAppInfo"));
                info.Element("AppInfoMini").SetElementValue("Index", m_NextIndex);
                m_Apps.Add(new XElement("App", new XAttribute("Index", m_NextIndex), info, req.Element("FirstScreenFlag")));
                return new XElement("cDevPanelSetAppScreenOPData", new XElement("Index", m_NextIndex++));
            }
            if (op == "DevPanel_GetAppScreenList")
            {
                XElement[] minis = m_Apps.Elements().Select(a => Renamed("cAppInfoMini", a.Element("AppInfo").Element("AppInfoMini"))).ToArray();
                return new XElement("cDevPanelGetAppScreenListOPData", new XElement("List", new XElement("AppInfoMini", minis), new XElement("ArraySize", minis.Length)));
            }
            string index = req.Descendants("Index").First().Value;
            XElement app = m_Apps.Elements().FirstOrDefault(a => (string)a.Attribute("Index") == index);
            if (app == null) throw new DeviceFault("ER_NONEXISTENT", "no application " + index);
            switch (op)
            {
                case "DevPanel_SetAppScreen_DocumentSetting":
                    app.SetElementValue("AppInfoProxy", null);
                    app.Add(new XElement("AppInfoProxy", req.Element("FaxSetup"), req.Element("ScanSetup")));
                    return null;
                case "DevPanel_SetAppScreen_ExtensionSetting":
                    app.SetElementValue("SetupScrn", null);
                    app.Add(Renamed("SetupScrn", req.Element("cSetupScrn")));
                    return null;
                case "DevPanel_GetAppScreen_GetApplicationDetails":
                    XElement info = new XElement(app.Element("AppInfo"));
                    info.Elements("SetupScrn").Remove();
                    return new XElement("cAppInfoInner", info, new XElement("AppInfoProxy", app.Element("FirstScreenFlag")));
                case "DevPanel_GetAppScreen_GetApplicationDocumentSetting":
                    return new XElement("cAppInfoInner", app.Element("AppInfoProxy"));
                case "DevPanel_GetAppScreen_GetApplicationExtensionSetting":
                    return new XElement("cAppInfoInner", new XElement("AppInfo", app.Element("SetupScrn")));
                case "DevPanel_DeleteAppScreen":
                    app.Remove();
                    return null;
            }
            throw new DeviceFault("ER_NO_SUPPORT_OPERATION", op + " is not supported");
        }

        private XElement HandleJob(string op, XElement req)
        {
            XElement jobs = m_State.Element("Jobs");
            XElement history = m_State.Element("History");
            switch (op)
            {
                case "Set_JobID_Report_SetJobIdNotification":
                    if (m_JobIdDest != null && !(bool)req.Element("OverWrite")) throw new DeviceFault("ER_INVAILD_OPERATION", "a job ID destination is kept");
                    m_JobIdDest = req;
                    return null;
                case "Set_JobID_Report_CancelJobIdNotification":
                    m_JobIdDest = null;
                    return null;
                case "Reserve_EventReport":
                    m_EventDest = req;
                    return null;
                case "Get_Job_List":
                    return JobList("cGetJobListOPData", "JobList", jobs, (int)req.Descendants("Count").First());
                case "Get_Job_historyList":
                    return JobList("cGetJobhistoryListOPData", "JobhistoryList", history, (int)req.Descendants("Count").First());
                case "Get_Job_Status":
                    string id = req.Descendants("JobID").First().Value;
                    XElement job = jobs.Elements().Concat(history.Elements()).FirstOrDefault(j => j.Descendants("JobID").First().Value == id);
                    if (job == null) throw new DeviceFault("ER_NONEXISTENT", "no job " + id);
                    return new XElement(job.Name, job.Elements());
                case "Delete_Job":
                    bool capture = req.Element("DeleteFactor").Value == "eDeleteFactor_Capture";
                    long jobId = (long)req.Descendants("JobID").First();
                    XElement[] hits = jobs.Elements().Where(j => (j.Descendants("JobType").First().Value == "Scan") == capture
                                                                && (jobId == 0 || (long)j.Descendants("JobID").First() == jobId)).ToArray();
                    if (hits.Length == 0) throw new DeviceFault("ER_NONEXISTENT", "no job matches");
                    foreach (XElement hit in hits)
                    {
                        Finish(hit, "Deleted");
                    }
                    return null;
            }
            throw new DeviceFault("ER_NO_SUPPORT_OPERATION", op + " is not supported");
        }

        private static XElement JobList(string type, string list, XElement from, int count)
        {
            XElement[] entries = from.Elements().Take(count == 0 ? int.MaxValue : count).Select(j => Renamed("cJobStatusInf", j.Element("JobStatus"))).ToArray();
            return new XElement(type, new XElement(list, new XElement("Job", entries), new XElement("ArraySize", entries.Length)));
        }

        //----------------------------------------------------------------
        // ジョブの追加(job)と終了(end)
        //----------------------------------------------------------------
        public void Command(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            lock (m_State)
            {
                if (words.Length >= 3 && words[0] == "job")
                {
                    XElement status = new XElement("JobStatus", new XElement("JobID", words[1]), new XElement("KindOfJob", new XElement("JobType", words[2])));
                    XElement job = new XElement("cGetJobStatusOPData", new XAttribute("DriverJobID", words.Length > 3 ? words[3] : ""),
                                                status, new XElement("TraceStatus", "Accepted"));
                    m_State.Element("Jobs").Add(job);
                    Post(m_JobIdDest, new XElement("DevRptNotifyJobStatus", new XElement("JobID", words[1]), new XElement("JobType", words[2])));
                    Trace(job);
                }
                else if (words.Length == 2 && words[0] == "end")
                {
                    XElement job = m_State.Element("Jobs").Elements().FirstOrDefault(j => j.Descendants("JobID").First().Value == words[1]);
                    if (job != null) Finish(job, "Finished");
                }
                else
                {
                    Console.WriteLine("usage: job ID TYPE [DRIVERJOBID] | end ID");
                }
            }
        }

        private void Finish(XElement job, string traceStatus)
        {
            job.SetElementValue("TraceStatus", traceStatus);
            job.Remove();
            m_State.Element("History").Add(job);
            Trace(job);
        }

        private void Trace(XElement job)
        {
            string status = job.Element("TraceStatus").Value;
            if (m_EventDest != null && (bool)m_EventDest.Element("cTargetStatus").Element(status))
            {
                Post(m_EventDest, new XElement("DevRptNotifyJobTraceStatus", job.Descendants("JobID").First(),
                                               new XElement("DriverJobID", (string)job.Attribute("DriverJobID")), new XElement("TraceStatus", status)));
            }
        }

        // 通知先へ送信する(HTTPで受け付けられなければHTTPS)
        private static void Post(XElement dest, XElement report)
        {
            if (dest == null) return;
            HttpClientHandler handler = new HttpClientHandler { ServerCertificateCustomValidationCallback = (m, c, ch, e) => true };
            using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
            {
                foreach (string scheme in new[] { "http", "https" })
                {
                    try
                    {
                        HttpRequestMessage msg = new HttpRequestMessage(HttpMethod.Post, new UriBuilder(scheme, (string)dest.Element("Host"), (int)dest.Element("PortNo")).Uri);
                        msg.Content = new StringContent(Envelope(report), Encoding.UTF8, "text/xml");
                        Console.WriteLine(report.Name + " -> " + msg.RequestUri + ": " + (int)client.Send(msg).StatusCode);
                        return;
                    }
                    catch (HttpRequestException)
                    {
                    }
                }
                Console.WriteLine(report.Name + " could not be delivered");
            }
        }

        public static void Main(string[] args)
        {
            Device device = new Device(args.Length > 1 ? args[1] : Path.Combine("stubs", "Device", "device.xml"));
            device.Start(int.Parse(args[0]));
            Console.WriteLine("device stand-in on port " + args[0]);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                device.Command(line);
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
