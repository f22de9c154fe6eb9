/*
 * Wraps a SOAP-based device SDK in a COM-visible class. Each public operation builds a
 * SoapInterface command object and runs it against the one shared SoapInnerBase session. It
 * converts the inner return code with ConvInnerErr2APPErr, then folds it into a bool through
 * DetectReturnBlCode or into Return_NG/Return_OK/Return_OKPARA through DetectReturnIntCode.
 * Operations whose input arrays arrive from COM callers as native pointers first rebuild managed
 * arrays with Marshal.PtrToStructure. The application-screen get and set operations chain several
 * SOAP commands through a proxy object and stop at the first failing step. Device reports come in
 * through DevReqManager handlers registered per message name and port; those handlers parse the
 * report XML and raise EventCallback or JobIDCallback, so the caller subscribes to the event
 * before registering.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DRADEVIO.OpenApiSDKv3.Inner;
using DRADEVIO.OpenApiSDKv3.Outer.Struct;

namespace DRADEVIO.OpenApiSDKv3.Outer
{
    //----------------------------------------------------------------
    // <summary>OpenApiSDKv3 はCOM公開のためのラッパークラスです。</summary>
    //----------------------------------------------------------------
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("77E46DAF-E147-4bf4-B260-BF5687BEAAAA"), ComSourceInterfaces(typeof(INotifyEvents))]
    public class OpenApiSDKv3 : IOpenApiSDKv3
    {
        #region デリゲート

        public delegate void DISCOVERY_CALLBACK(object sender, String Inf, int num);
        public delegate void DEVPANEL_REQUESTDISCONNECT_CALLBACK(object sender, int num);
        public delegate void DEVPANEL_REQUESTCONNECT_CALLBACK(object sender, String Host, long PortNo);
        public delegate void DEVPANEL_REQUESTADDRLIST_CALLBACK(object sender);
        public delegate void DEVPANEL_ADDRINDEXLIST_CALLBACK(object sender, long index);
        public delegate void DEVPANEL_ADDRSETUPSCRN_CALLBACK(object sender, int idx, bool choice);
        /// <summary>
        /// Raised by JobTraceCallBack with StatusType set to the trace kind and a cJobTrace payload
        /// built from the report's JobID, DriverJobID and TraceStatus elements.
        /// </summary>
        public delegate void EVENT_CALLBACK(object sender, cEventArgs_Event e);
        /// <summary>
        /// Raised by JobIdNotifyCallBack with a cJobStatusInf holding the parsed job number and job
        /// type; the handler calls it with no null check, so a subscriber must exist once the
        /// report handler is registered.
        /// </summary>
        public delegate void JOBID_CALLBACK(object sender, cEventArgs_JobID e);

        #endregion

        //----------------------------------------------------------------
        // <summary>デバイスが発行するデバイス追加の通知を受け取るためのイベントです。</summary>
        //----------------------------------------------------------------
        public event DISCOVERY_CALLBACK DiscoveryCallback;

        //----------------------------------------------------------------
        // <summary>デバイスがホストへ送信するパネル切断要求を受け取るためのイベントです。</summary>
        //----------------------------------------------------------------
        public event DEVPANEL_REQUESTDISCONNECT_CALLBACK PanelDisconnectCallback;

        //----------------------------------------------------------------
        // <summary>デバイスがホストへ送信するパネル接続要求を受け取るためのイベントです。</summary>
        //----------------------------------------------------------------
        public event DEVPANEL_REQUESTCONNECT_CALLBACK PanelConnectCallback;

        //----------------------------------------------------------------
        // <summary>デバイスがホストへ送信するアドレス帳検索イベント処理完了要求を受け取るためのイベントです。</summary>
        //----------------------------------------------------------------
        public event DEVPANEL_REQUESTADDRLIST_CALLBACK PanelAddrCallback;

        //----------------------------------------------------------------
        // <summary>デバイスがホストへ送信するアドレスインデックス要求を受け取るためのイベントです。</summary>
        //----------------------------------------------------------------
        public event DEVPANEL_ADDRINDEXLIST_CALLBACK PanelAddIndexCallback;

        //----------------------------------------------------------------
        // <summary>デバイスがホストへ送信するデバイス設定アドレス帳ボタンクリックでの指定アドレス帳未登録通知を受け取るためのイベントです。</summary>
        //----------------------------------------------------------------
        public event DEVPANEL_ADDRSETUPSCRN_CALLBACK PanelAddSetUpScnCallback;

        //----------------------------------------------------------------
        // <summary>デバイスがホストへ送信するイベント通知を受け取るためのイベントです。</summary>
        //----------------------------------------------------------------
        public event EVENT_CALLBACK EventCallback;

        //----------------------------------------------------------------
        // <summary>デバイスがホストへ送信するジョブID通知を受け取るためのイベントです。</summary>
        //----------------------------------------------------------------
        public event JOBID_CALLBACK JobIDCallback;

        //--------------------------------------------------------------
        // <summary>
        // イベントレポートを受領した場合の受信を受け付けたイベントの登録を行います。
        // </summary>
        //--------------------------------------------------------------
        public bool DevRptNotifyJobTrace(int iPortNum,
                                            bool bSSL,
                                            int iTimeOut,
                                            bool bLog)
        {
            // Every failure inside this block, from a missing subscriber to an exception thrown by
            // the manager, becomes a plain false; no error code is available to the caller.
            try
            {
                //JobTrace用コールバックハンドラ generator
                if (null == EventCallback)
                {
                    // JobTraceCallBack calls EventCallback directly. Registering with no
                    // subscriber would leave a handler that has nothing to notify, so the
                    // registration is refused.
                    return false;
                }

                // Kept in a field so the delegate handed to the manager stays referenced by this
                // object. A second call replaces the field with a new delegate before registering
                // again.
                m_DevRptNotifyJobTraceStatusHandler = new DRADEVIO.OpenAPISDK.BaseLayer.DevRequest.DevRptHandler(this.JobTraceCallBack);

                //ssl通信var
                m_DevReqMgr.IsSSL = bSSL;
                // The certificate path is assigned only when SSL is requested. Calling later with
                // bSSL false switches IsSSL off but leaves any previously set CertificateFile on
                // the manager.
                if (bSSL)
                {
                    m_DevReqMgr.CertificateFile = _CIRTIFICATEFILEPATH;
                }
                // The SSL flag, certificate and callback timeout are set on the one m_DevReqMgr
                // shared with DevRptNotifyJobId, so whichever registration runs last decides these
                // values for both.
                m_DevReqMgr.SetCallBackTimeout(iTimeOut);
                //SDKにハンドラを登録
                m_DevReqMgr.AddDevReqCallback(MES_DEVRPT_JOBTRACE,
                                              m_DevRptNotifyJobTraceStatusHandler, 
                                              iPortNum);

            }
            catch (Exception)
            {
                // Any exception from configuring or registering ends here. A handler already
                // stored in m_DevRptNotifyJobTraceStatusHandler is kept even though registration
                // may not have completed.
                return false;
            }

            return true;

        }

        //--------------------------------------------------------------
        // <summary>
        // イベントレポート受信の受け付けたイベントの消去を行います。
        // </summary>
        //--------------------------------------------------------------
        public bool DeleteDevReptNotifyJobTrace(int iPortNum)
        {
            // Removes the registration keyed by the job-trace message name and this port. The
            // result is true whatever the manager does, because the call is not checked.
            m_DevReqMgr.DelDevReqCallback(MES_DEVRPT_JOBTRACE, iPortNum);
            return true;
        }


        //--------------------------------------------------------------
        // <summary>
        // ジョブID受領の受信を受け付けたイベントの登録を行います。
        // </summary>
        //--------------------------------------------------------------
        public bool DevRptNotifyJobId(int iPortNum,
                                            bool bSSL,
                                            int iTimeOut,
                                            bool bLog)
        {
            // Same sequence as DevRptNotifyJobTrace, but for the job-status message and the
            // JobIDCallback event.
            try
            {
                //JobID通知用コールバックハンドラ generator
                if (null == JobIDCallback)
                {
                    // JobIdNotifyCallBack invokes JobIDCallback without checking it, so
                    // registration is refused when nobody is subscribed.
                    return false;
                }
                // Stored in its own field, separate from the trace handler, so both report kinds
                // can be registered at once on different message names.
                m_DevRptNotifyJobStatusHandler = new DRADEVIO.OpenAPISDK.BaseLayer.DevRequest.DevRptHandler(this.JobIdNotifyCallBack);

                //ssl通信var
                m_DevReqMgr.IsSSL = bSSL;
                // As in the trace registration, the certificate path is only set when SSL is on,
                // and the setting is shared through m_DevReqMgr.
                if (bSSL)
                {
                    m_DevReqMgr.CertificateFile = _CIRTIFICATEFILEPATH;
                }
                // This timeout overwrites the one set by DevRptNotifyJobTrace, because both calls
                // configure the same manager.
                m_DevReqMgr.SetCallBackTimeout(iTimeOut);
                //SDKにハンドラを登録
                m_DevReqMgr.AddDevReqCallback(MES_DEVRPT_JOBSTATUS,
                                              m_DevRptNotifyJobStatusHandler,
                                              iPortNum);
            }
            catch (Exception)
            {
                // Exceptions from the manager become false; the handler field may already hold the
                // new delegate at this point.
                return false;
            }

            return true;

        }

        //--------------------------------------------------------------
        // <summary>
        // ジョブ確定プロトの受信を受け付けたイベントの消去を行います。
        // </summary>
        //--------------------------------------------------------------
        public bool DeleteDevReptNotifyJobId(int iPortNum)
        {
            // Unregisters the job-status message on this port and reports true without inspecting
            // any outcome.
            m_DevReqMgr.DelDevReqCallback(MES_DEVRPT_JOBSTATUS, iPortNum);
            return true;
        }

        /// <summary>
        /// Handler for the job-trace report. It reads the message's XML, builds a cJobTrace and
        /// raises EventCallback. Parse failures are caught, so a malformed report produces no event
        /// and no error to the caller.
        /// </summary>
        private void JobTraceCallBack(object sender, DRADEVIO.OpenAPISDK.BaseLayer.DevRequest.DevReqCallbackArg e)
        {
            // Created before the try so the event argument object exists even if parsing stops
            // partway; it is only passed on when every required field parsed.
            cEventArgs_Event eventStatus = new cEventArgs_Event();
            cJobTrace jtStatus = new cJobTrace();
            // Holds the message of any exception caught below. It is not returned or logged, so
            // parse errors stay silent.
            string strErr = "";
            try
            {
                // XmlDocument case           
                System.Xml.XmlDocument sObj = e.OpenAPIMessage;

                // GetElementsByTagName matches at any depth. A report with no JobID element makes
                // j[0] null, the FirstChild access throws, and the catch below drops the report.
                System.Xml.XmlNodeList j = sObj.GetElementsByTagName("JobID");
                string jobId = j[0].FirstChild.Value;

                // DriverJobID is optional: with no element, or an element with no child node,
                // driverJobId stays the empty string.
                j = sObj.GetElementsByTagName("DriverJobID");
                String driverJobId = "";
                if (j != null && j.Count >= 1)
                {
                    if (j[0].FirstChild != null)
                    {
                        driverJobId = j[0].FirstChild.Value;
                    }
                }

                // TraceStatus is required like JobID; its absence throws and ends the handler
                // without raising an event.
                j = sObj.GetElementsByTagName("TraceStatus");
                string traceStatus = j[0].FirstChild.Value;

                jtStatus.DriverJobID = driverJobId;
                // The JobID text must be a base-10 integer in long range, for example "1234"
                // becomes 1234. Text such as "12a" throws FormatException, which the catch
                // swallows.
                jtStatus.JobID = long.Parse(jobId);
                // Enum.Parse accepts either a member name of eTraceStatus or a numeric string. An
                // unknown name throws and the event is not raised.
                jtStatus.TraceStatus = (eTraceStatus)Enum.Parse(typeof(eTraceStatus), traceStatus);

                // Logged only after all three fields parsed, so the log line appears only for
                // reports that will produce an event.
                CLogWriter.WriteLog("Inside JobTraceCallback,JobID:" + jobId + ",TraceStatus:" + traceStatus);
                eventStatus.EventStatus = jtStatus;
                // StatusType tells subscribers the payload is a cJobTrace, distinguishing it from
                // other status kinds carried in cEventArgs_Event.
                eventStatus.StatusType = eStatusType.SattusType_TRACE;
                // Invoked synchronously on the thread that called this handler. An exception
                // thrown by a subscriber is also caught by the catch below.
                EventCallback(sender, eventStatus);
            }
            catch (Exception ex)
            {
                // The exception ends processing of this report only; the registration stays in
                // place for later reports.
                strErr = ex.Message;
            }
        }

        /// <summary>
        /// Handler for the job-status report. It has no try block, so a missing element or an
        /// unparsable value throws out of this method to whatever invoked the DevRptHandler.
        /// </summary>
        private void JobIdNotifyCallBack(object sender, DRADEVIO.OpenAPISDK.BaseLayer.DevRequest.DevReqCallbackArg e)
        {
            // Holds only the job status; the JobIDCallback payload carries no other fields filled
            // by this handler.
            cEventArgs_JobID jobIDStatus = new cEventArgs_JobID();
            cJobStatusInf jsStatus = new cJobStatusInf();

            // XmlDocument case           
            System.Xml.XmlDocument sObj = e.OpenAPIMessage;

            // JobID is required: with no matching element, j[0] is null and the next access
            // throws.
            System.Xml.XmlNodeList j = sObj.GetElementsByTagName("JobID");
            string jobId = j[0].FirstChild.Value;

            // JobType text is later parsed as an eComJobType member name or number.
            j = sObj.GetElementsByTagName("JobType");
            string jobType = j[0].FirstChild.Value;

            // The JobID text must parse as a long; for example "57" becomes 57.
            jsStatus.JobID = long.Parse(jobId);
            // Enum.Parse with an unknown name throws, and nothing is raised.
            jsStatus.KindOfJob.JobType = (eComJobType)Enum.Parse(typeof(eComJobType), jobType);

            jobIDStatus.JobIDStatus = jsStatus;
            // Called without a null check. DevRptNotifyJobId refuses to register unless a
            // subscriber exists, but one could unsubscribe afterwards, leaving the delegate null.
            JobIDCallback(sender, jobIDStatus);
        }


        /// <summary>
        /// The one SOAP session object shared by every operation. Connect passes it by ref, so the
        /// connect step can replace it; all later calls use whatever it holds, and
        /// Get_LastOpenAPIError reads the last fault from it.
        /// </summary>
        private SoapInnerBase m_objSoapInnerBase = new SoapInnerBase();
        /// <summary>
        /// Delegate registered for the job-trace message; replaced on each DevRptNotifyJobTrace
        /// call.
        /// </summary>
        private DRADEVIO.OpenAPISDK.BaseLayer.DevRequest.DevRptHandler m_DevRptNotifyJobTraceStatusHandler = null;
        /// <summary>
        /// Delegate registered for the job-status message; replaced on each DevRptNotifyJobId call.
        /// </summary>
        private DRADEVIO.OpenAPISDK.BaseLayer.DevRequest.DevRptHandler m_DevRptNotifyJobStatusHandler = null;  //ジョブ確定(JobId通知あり)プロトのハンドル
        /// <summary>
        /// Single report manager shared by both registrations, so SSL, certificate and timeout
        /// settings are common to them.
        /// </summary>
        private DRADEVIO.OpenAPISDK.BaseLayer.DevRequest.DevReqManager m_DevReqMgr = new DRADEVIO.OpenAPISDK.BaseLayer.DevRequest.DevReqManager();
        /// <summary>
        /// Built once per instance from the directory of the executing assembly, with a fixed
        /// relative file path appended using a backslash separator.
        /// </summary>
        private readonly string _CIRTIFICATEFILEPATH = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\" + @"pem\syoumei.pem";

        /// <summary>
        /// Integer results of the int-returning operations. Return_OKPARA is produced only by
        /// DetectReturnIntCode, when the inner code converted to ERR_COM_RSP_FORMAT.
        /// </summary>
        public const int Return_NG = 0;
        public const int Return_OK = 1;
        public const int Return_OKPARA = 2;

        /// <summary>
        /// Message name keying the job-status registration in m_DevReqMgr; the same constant must
        /// be used to add and to delete.
        /// </summary>
        private const string MES_DEVRPT_JOBSTATUS = "DevRptNotifyJobStatus";
        /// <summary>
        /// Message name keying the job-trace registration; shared by DevRptNotifyJobTrace and
        /// DeleteDevReptNotifyJobTrace.
        /// </summary>
        private const string MES_DEVRPT_JOBTRACE = "DevRptNotifyJobTraceStatus";

        /// <summary>
        /// Construction creates the session and report manager through field initializers only;
        /// there is no other setup, and Initialize is likewise empty.
        /// </summary>
        public OpenApiSDKv3()
        {
        }

        #region IOpenApiSDKv3 メンバ

        //----------------------------------------------------------------
        // <summary>
        // SDKを使用するに当たり、毎回実施が必要な初期化処理を実施する。
        // </summary>
        //----------------------------------------------------------------
        public void Initialize()
        {
        }

        //----------------------------------------------------------------
        // <summary>
        // 機器とのOpen API通信路を開設する。
        // </summary>
        //----------------------------------------------------------------
        public int Connect(cConnectionInf ConnectData,
                            ref cConnectOPData OutputData,
                            ref int errcode, 
                            bool bUseSimWin  
                           )
        {
            // A new command object is created per call; only the session in m_objSoapInnerBase
            // carries state between calls.
            SoapInterface.Connect objConnect = new SoapInterface.Connect();

            try
            {
                // The session is passed by ref here and nowhere else in this class, so this step
                // may install a new SoapInnerBase that all later operations use.
                errcode = objConnect.Execute(ref m_objSoapInnerBase, ConnectData, ref OutputData, bUseSimWin);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                // For example, an inner response-format code becomes ERR_COM_RSP_FORMAT, which
                // DetectReturnIntCode turns into errcode OK with result Return_OKPARA; any other
                // non-OK code gives Return_NG.
                return DetectReturnIntCode(ref errcode);
            }
            catch
            {
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }

        }

        //----------------------------------------------------------------
        // <summary>
        // ネットワークの切断処理を実施する。
        // 機能無し
        // </summary>
        //----------------------------------------------------------------
        public bool DisConnect(
                                ref int errcode
                              )
        {
            // No network action is taken: errcode is forced to OK and the call reports success
            // regardless of session state.
            errcode = (int)eComErrorCode.OK;
            return true;
        }

        //----------------------------------------------------------------
        // <summary>
        // アプリがNetwork Card Open APIにログインする
        // </summary>
        //----------------------------------------------------------------
        public bool Login(
                                cLoginInf tLoginInf,
                            ref cLoginOPData OutputData,
                            ref int errcode
                          )
        {
            // The command uses the session established by Connect; Login does not call Connect
            // itself.
            SoapInterface.Login objLogin = new SoapInterface.Login();
            try
            {
                // Output fields are reset before the request so a failed or partial login leaves
                // known values: both save flags false, both close codes TimeOut, both auth entries
                // disabled, and all names and passwords empty.
                OutputData.SaveTrackPass = false;
                OutputData.SaveUserPass = false;
                OutputData.TrackGUICloseCode = eComGUICloseCode.TimeOut;
                OutputData.UserGUICloseCode = eComGUICloseCode.TimeOut;
                OutputData.LoginAuthInf.TrackEnable = false;
                OutputData.LoginAuthInf.UserEnable = false;
                OutputData.LoginAuthInf.Track.Name = "";
                OutputData.LoginAuthInf.Track.Password = "";
                OutputData.LoginAuthInf.User.UserName = "";
                OutputData.LoginAuthInf.User.Password = "";
                // The session is passed by value here, unlike Connect, so the login step works on
                // the session object without replacing it.
                errcode = objLogin.Execute(m_objSoapInnerBase, tLoginInf, ref OutputData);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                return DetectReturnBlCode(errcode);
            }
            catch(Exception e)
            {
                // Exception details go to Debug.Print through debuglog, so they appear only where
                // a debug listener is attached.
                debuglog(e.StackTrace);
                debuglog(e.Message);
                debuglog(e.Source);                
                errcode = (int)eComErrorCode.ERR_UNEXP;
                if (errcode == (int)eComErrorCode.OK)
                {
                    return true;
                }
                else return false;
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // アプリの認証情報を破棄
        // </summary>
        //----------------------------------------------------------------
        public bool Logout(
                            ref int errcode
                          )
        {
            // Logout runs on the current session; the result is true only when the converted code
            // is exactly OK.
            SoapInterface.Logout objLogout = new SoapInterface.Logout();

            try
            {
                errcode = objLogout.Execute(m_objSoapInnerBase);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                return DetectReturnBlCode(errcode);
            }
            catch
            {
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return false;
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // 直近で行ったSDK処理に対して、
        // APLから送信したリクエスト、機器から受信したエラー情報の詳細を
        // 取得する。
        //----------------------------------------------------------------
        public bool Get_LastOpenAPIError(
                                            ref cLastOpenAPIError OutputData
                                         )
        {
            // Copies the request and error details recorded on the session by the most recent SOAP
            // operation. ErrorDescription is always set empty, and no device call is made.
            OutputData.FaultRequest = m_objSoapInnerBase.LastOapError_FaultRequest;
            OutputData.ErrorDetails = m_objSoapInnerBase.LastOapError_ErrorDetails;
            OutputData.ErrorDescription = "";
            return true;
        }

        //----------------------------------------------------------------
        // <summary>
        // 機器の現在の状態を取得する
        //----------------------------------------------------------------
        public int Get_Device_General(ref cGetDeviceGeneralOPData OutputData,
                                                   ref int errcode)
        {
            // Same pattern as the other getters: execute, convert, then map to Return_OK or
            // Return_NG.
            SoapInterface.Get_Device_General objGetDev = new SoapInterface.Get_Device_General();
            try
            {

                //-------------------------
                // 機器へ接続
                //-------------------------
                errcode = objGetDev.Execute(m_objSoapInnerBase, ref OutputData);
                // The converted code is left in errcode for the caller even when the result is
                // Return_NG.
                errcode = (int)ConvInnerErr2APPErr(errcode);

                // DetectReturnBlCode accepts only OK, so ERR_COM_RSP_FORMAT yields Return_NG here,
                // while operations that use DetectReturnIntCode return Return_OKPARA for it.
                bool blret = DetectReturnBlCode(errcode);
                if (blret)
                    return Return_OK;
                else
                    return Return_NG;

            }
            catch(Exception e)
            {
                {
                    // Output log
                    CLogWriter.WriteLog(e.StackTrace);
                    // This getter logs through CLogWriter rather than debuglog, so its failures
                    // reach the log file writer.
                    CLogWriter.WriteLog(e.Message);
                    CLogWriter.WriteLog(e.Source);
                    // Outputs GetDeviceGeneral（In process）
                    CLogWriter.WriteGetDeviceGeneralLog(OutputData.DeviceGeneral);
                }
                
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }

        }

        public bool Discovery_Device_Inf(
                                            cDiscoveryDeviceInfIPData DiscoveryDeviceInfIPData,
                                            ref int errcode
                                        )
        {
            // 非実装
            return true;
        }

        public bool DevPanel_Disconnect(
                                            cDevPanelDisconnectIPData InputData,
                                            ref int errcode
                                        )
        {
            return true;
        }
        //----------------------------------------------------------------
        // <summary>機器検索のキャンセル</summary>
        //----------------------------------------------------------------
        public bool Cancel_Discovery_Device_Inf(
                                                    ref int errcode
                                                )
        {
            // 非実装
            return true;
        }
        //----------------------------------------------------------------
        // <summary>
        // 操作パネルの操作禁止を指示する。
        //----------------------------------------------------------------
        public bool Enter_DeviceLock(
                                        cEnterDeviceLockIPData InputData,
                                        ref int errcode
                                      )
        {
            // Execute receives only the session; errcode holds the converted result.
            SoapInterface.Enter_DeviceLock objLock = new SoapInterface.Enter_DeviceLock();

            try
            {
                errcode = objLock.Execute(m_objSoapInnerBase);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                return DetectReturnBlCode(errcode);
                
            }
            catch
            {
                errcode = (int)eComErrorCode.ERR_UNEXP;
                if (errcode == (int)eComErrorCode.OK)
                {
                    return true;
                }
                else return false;
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // 操作パネルの操作禁止の解除を指示する。
        //----------------------------------------------------------------
        public bool Exit_DeviceLock(
                                        ref int errcode
                                    )
        {
            // Releases the panel lock through the session; success means the converted code is
            // exactly OK.
            SoapInterface.Exit_DeviceLock objExit = new SoapInterface.Exit_DeviceLock();

            try
            {
                errcode = objExit.Execute(m_objSoapInnerBase);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                return DetectReturnBlCode(errcode);
            }
            catch
            {
                errcode = (int)eComErrorCode.ERR_UNEXP;
                if (errcode == (int)eComErrorCode.OK)
                {
                    return true;
                }
                else return false;
            }
        }

        //----------------------------------------------------------------
        // <summary>    
        // アドレス帳データを登録する。
        //----------------------------------------------------------------
        public int Regist_Abbr(
                                cRegistAbbrIPData InputData,
                                ref cRegistAbbrOPData OutputData,
                                ref int errcode
                              )
        {
            // Rebuilds managed arrays from native pointers for four address kinds before sending.
            // This marshaling runs outside the try below, so an exception raised while reading
            // native memory reaches the COM caller instead of becoming ERR_UNEXP.
            SoapInterface.Regist_Abbr objReg = new SoapInterface.Regist_Abbr();

            IntPtr workPtr;
            int cnt;

            //
            // INPUT DATA 変数展開
            //
            // Address
            // ---EMAIL 
            if ((null != InputData.Abbr.SendConfiguration.MultiAddressInfo.EmailMode.ToList.To
                    && 0 != InputData.Abbr.SendConfiguration.MultiAddressInfo.EmailMode.ToList.To.Length)
                || IntPtr.Zero.Equals(InputData.Abbr.SendConfiguration.MultiAddressInfo.EmailMode.ToList.ToPtr))
            {
            }
            else
            {
                // Reached only when the managed To array is null or empty and ToPtr is non-zero.
                // The array is sized from ArraySize, not from any length stored with the pointer,
                // so ArraySize must match the native block.
                InputData.Abbr.SendConfiguration.MultiAddressInfo.EmailMode.ToList.To
                = new cTo[InputData.Abbr.SendConfiguration.MultiAddressInfo.EmailMode.ToList.ArraySize];

                // The pointer is copied so the loop can advance it without altering ToPtr in the
                // input.
                workPtr = InputData.Abbr.SendConfiguration.MultiAddressInfo.EmailMode.ToList.ToPtr;

                for (cnt = 0;
                     cnt < InputData.Abbr.SendConfiguration.MultiAddressInfo.EmailMode.ToList.To.Length;
                     cnt++)
                {
                    InputData.Abbr.SendConfiguration.MultiAddressInfo.EmailMode.ToList.To[cnt] = new cTo();
                    InputData.Abbr.SendConfiguration.MultiAddressInfo.EmailMode.ToList.To[cnt]
                    = (cTo)Marshal.PtrToStructure(workPtr,
                                                 typeof(cTo));
                    // Elements are read back to back: if a cTo marshals to S bytes, element 0
                    // comes from ToPtr, element 1 from ToPtr+S, element 2 from ToPtr+2S, and so on
                    // up to ArraySize elements.
                    workPtr = (IntPtr)((long)workPtr + Marshal.SizeOf(InputData.Abbr.SendConfiguration.MultiAddressInfo.EmailMode.ToList.To[cnt]));
                }
            }
            // ---FTP
            if ((null != InputData.Abbr.SendConfiguration.MultiAddressInfo.FtpServerModeList.FtpServerMode
                    && 0 != InputData.Abbr.SendConfiguration.MultiAddressInfo.FtpServerModeList.FtpServerMode.Length)
                || IntPtr.Zero.Equals(InputData.Abbr.SendConfiguration.MultiAddressInfo.FtpServerModeList.FtpServerModePtr))
            {
            }
            else
            {
                // Same rebuild for FTP destinations, sized by FtpServerModeList.ArraySize and read
                // from FtpServerModePtr.
                InputData.Abbr.SendConfiguration.MultiAddressInfo.FtpServerModeList.FtpServerMode
                = new cFtpServerMode[InputData.Abbr.SendConfiguration.MultiAddressInfo.FtpServerModeList.ArraySize];

                workPtr = InputData.Abbr.SendConfiguration.MultiAddressInfo.FtpServerModeList.FtpServerModePtr;

                for (cnt = 0;
                     cnt < InputData.Abbr.SendConfiguration.MultiAddressInfo.FtpServerModeList.FtpServerMode.Length;
                     cnt++)
                {
                    InputData.Abbr.SendConfiguration.MultiAddressInfo.FtpServerModeList.FtpServerMode[cnt] = new cFtpServerMode();
                    InputData.Abbr.SendConfiguration.MultiAddressInfo.FtpServerModeList.FtpServerMode[cnt]
                    = (cFtpServerMode)Marshal.PtrToStructure(workPtr,
                                                     typeof(cFtpServerMode));
                    // Advances by the marshaled size of cFtpServerMode, keeping each read aligned
                    // to the start of the next native element.
                    workPtr = (IntPtr)((long)workPtr + Marshal.SizeOf(InputData.Abbr.SendConfiguration.MultiAddressInfo.FtpServerModeList.FtpServerMode[cnt]));
                }
            }
            // ---SMB
            if ((null != InputData.Abbr.SendConfiguration.MultiAddressInfo.SmbModeList.SmbMode
                    && 0 != InputData.Abbr.SendConfiguration.MultiAddressInfo.SmbModeList.SmbMode.Length)
                || IntPtr.Zero.Equals(InputData.Abbr.SendConfiguration.MultiAddressInfo.SmbModeList.SmbModePtr))
            {
            }
            else
            {
                // Same rebuild for SMB destinations, sized by SmbModeList.ArraySize.
                InputData.Abbr.SendConfiguration.MultiAddressInfo.SmbModeList.SmbMode
                = new cSmbMode[InputData.Abbr.SendConfiguration.MultiAddressInfo.SmbModeList.ArraySize];

                workPtr = InputData.Abbr.SendConfiguration.MultiAddressInfo.SmbModeList.SmbModePtr;

                for (cnt = 0;
                     cnt < InputData.Abbr.SendConfiguration.MultiAddressInfo.SmbModeList.SmbMode.Length;
                     cnt++)
                {
                    InputData.Abbr.SendConfiguration.MultiAddressInfo.SmbModeList.SmbMode[cnt] = new cSmbMode();
                    InputData.Abbr.SendConfiguration.MultiAddressInfo.SmbModeList.SmbMode[cnt]
                    = (cSmbMode)Marshal.PtrToStructure(workPtr,
                                                 typeof(cSmbMode));
                    workPtr = (IntPtr)((long)workPtr + Marshal.SizeOf(InputData.Abbr.SendConfiguration.MultiAddressInfo.SmbModeList.SmbMode[cnt]));
                }
            }
            // ---FAX
            if ((null != InputData.Abbr.SendConfiguration.MultiAddressInfo.FaxMode.PhoneNumberList.PhoneNumber
                    && 0 != InputData.Abbr.SendConfiguration.MultiAddressInfo.FaxMode.PhoneNumberList.PhoneNumber.Length)
                || IntPtr.Zero.Equals(InputData.Abbr.SendConfiguration.MultiAddressInfo.FaxMode.PhoneNumberList.PhoneNumberPtr))
            {
            }
            else
            {
                // Same rebuild for fax phone numbers, sized by PhoneNumberList.ArraySize and read
                // from PhoneNumberPtr.
                InputData.Abbr.SendConfiguration.MultiAddressInfo.FaxMode.PhoneNumberList.PhoneNumber
                = new cPhoneNumber[InputData.Abbr.SendConfiguration.MultiAddressInfo.FaxMode.PhoneNumberList.ArraySize];

                workPtr = InputData.Abbr.SendConfiguration.MultiAddressInfo.FaxMode.PhoneNumberList.PhoneNumberPtr;

                for (cnt = 0;
                     cnt < InputData.Abbr.SendConfiguration.MultiAddressInfo.FaxMode.PhoneNumberList.PhoneNumber.Length;
                     cnt++)
                {
                    InputData.Abbr.SendConfiguration.MultiAddressInfo.FaxMode.PhoneNumberList.PhoneNumber[cnt] = new cPhoneNumber();
                    InputData.Abbr.SendConfiguration.MultiAddressInfo.FaxMode.PhoneNumberList.PhoneNumber[cnt]
                    = (cPhoneNumber)Marshal.PtrToStructure(workPtr,
                                                     typeof(cPhoneNumber));
                    workPtr = (IntPtr)((long)workPtr + Marshal.SizeOf(InputData.Abbr.SendConfiguration.MultiAddressInfo.FaxMode.PhoneNumberList.PhoneNumber[cnt]));
                }
            }
            // Only the SOAP request and the result handling are guarded here; the array rebuilding
            // above is not.
            try
            {
                errcode = objReg.Execute(m_objSoapInnerBase, InputData, ref OutputData);
                
                errcode = (int)ConvInnerErr2APPErr(errcode);

                // The size fix-ups apply to a full success and to a response-format result, since
                // both leave OutputData filled.
                if ((int)eComErrorCode.OK == errcode
                    || (int)eComErrorCode.ERR_COM_RSP_FORMAT == errcode)
                {
                    // Email TO NONE
                    if (1 == OutputData.AbbrParaInf.SendConfiguration.MultiAddressInfo.EmailMode.ToList.ArraySize)
                    {
                        // An output list reporting exactly one element is replaced by the input's
                        // size; for example, an input ArraySize of 3 with an output ArraySize of 1
                        // ends as 3. Output sizes other than 1 are kept.
                        OutputData.AbbrParaInf.SendConfiguration.MultiAddressInfo.EmailMode.ToList.ArraySize
                        = InputData.Abbr.SendConfiguration.MultiAddressInfo.EmailMode.ToList.ArraySize;
                    }
                    // FTP TO NONE
                    if (1 == OutputData.AbbrParaInf.SendConfiguration.MultiAddressInfo.FtpServerModeList.ArraySize)
                    {
                        OutputData.AbbrParaInf.SendConfiguration.MultiAddressInfo.FtpServerModeList.ArraySize
                        = InputData.Abbr.SendConfiguration.MultiAddressInfo.FtpServerModeList.ArraySize;
                    }
                    // SMB TO NONE
                    if (1 == OutputData.AbbrParaInf.SendConfiguration.MultiAddressInfo.SmbModeList.ArraySize)
                    {
                        OutputData.AbbrParaInf.SendConfiguration.MultiAddressInfo.SmbModeList.ArraySize
                        = InputData.Abbr.SendConfiguration.MultiAddressInfo.SmbModeList.ArraySize;
                    }
                    // FAX TO NONE
                    if (1 == OutputData.AbbrParaInf.SendConfiguration.MultiAddressInfo.FaxMode.PhoneNumberList.ArraySize)
                    {
                        OutputData.AbbrParaInf.SendConfiguration.MultiAddressInfo.FaxMode.PhoneNumberList.ArraySize
                        = InputData.Abbr.SendConfiguration.MultiAddressInfo.FaxMode.PhoneNumberList.ArraySize;
                    }
                    // 宛先リスト NONE
                    if (1 == OutputData.AbbrParaInf.SendConfiguration.MultiAddressInfo.AbbrNoList.ArraySize)
                    {
                        // The registration-number list gets the same single-element replacement,
                        // using the input AbbrNoList size.
                        OutputData.AbbrParaInf.SendConfiguration.MultiAddressInfo.AbbrNoList.ArraySize
                        = InputData.Abbr.SendConfiguration.MultiAddressInfo.AbbrNoList.ArraySize;
                    }
                }
                // A response-format result becomes Return_OKPARA with errcode rewritten to OK; see
                // DetectReturnIntCode.
                return DetectReturnIntCode(ref  errcode);

            }
            catch(Exception e)
            {
                debuglog(e.StackTrace);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                // After an exception errcode is ERR_UNEXP, so DetectReturnIntCode yields
                // Return_NG.
                return DetectReturnIntCode(ref  errcode);
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // IPプロトコルの設定を取得する。
        //----------------------------------------------------------------
        public int Get_Interface_Setting(
                                            ref cGetInterfaceSettingOPData OutputData,
                                            ref int errcode
                                         )
        {
            // Reads the interface settings into OutputData through the shared session.
            SoapInterface.Get_Interface_Setting objGetInterface = new SoapInterface.Get_Interface_Setting();

            try
            {
                errcode = objGetInterface.Execute(m_objSoapInnerBase, ref OutputData);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                // Only an exact OK counts as success, so a response-format result reports
                // Return_NG here with errcode left at ERR_COM_RSP_FORMAT.
                bool blret = DetectReturnBlCode(errcode);
                if (blret)
                    return Return_OK;
                else
                    return Return_NG;
            }
            catch(Exception e)
            {
                debuglog(e.StackTrace);
                debuglog(e.Message);
                debuglog(e.Source);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }

        }

        //----------------------------------------------------------------
        // <summary>
        // NW設定値を取得する。
        //----------------------------------------------------------------
        public int Get_Network_Setting(
                                            ref cGetNetworkSettingOPData OutputData,
                                            ref int errcode
                                       )
        {
            // Same execute, convert and map sequence as Get_Interface_Setting, for network
            // settings.
            SoapInterface.Get_Network_Setting objGetNetworkSetting = new SoapInterface.Get_Network_Setting();

            try
            {
                errcode = objGetNetworkSetting.Execute(m_objSoapInnerBase, ref OutputData);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                bool blret = DetectReturnBlCode(errcode);
                if (blret)
                    return Return_OK;
                else
                    return Return_NG;
            }
            catch(Exception e)
            {
                debuglog(e.StackTrace);
                debuglog(e.Message);
                debuglog(e.Source);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // コントローラ情報を取得する。
        //----------------------------------------------------------------
        public int Get_ControllerInf(
                                        ref cGetControllerInfOPData OutputData,
                                        ref int errcode
                                        )
        {
            // Same sequence, filling controller information.
            SoapInterface.Get_ControllerInf objGetControllerInf = new SoapInterface.Get_ControllerInf();

            try
            {
                errcode = objGetControllerInf.Execute(m_objSoapInnerBase, ref OutputData);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                bool blret = DetectReturnBlCode(errcode);
                if (blret)
                    return Return_OK;
                else
                    return Return_NG;
            }
            catch(Exception e)
            {
                debuglog(e.StackTrace);
                debuglog(e.Message);
                debuglog(e.Source);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // 装着済みオプション情報を取得する。
        //----------------------------------------------------------------
        public int Get_LoadingOption(
                                        ref cGetLoadingOptionOPData OutputData,
                                        ref int errcode
                                            )
        {
            // Same sequence, filling loaded-option information.
            SoapInterface.Get_LoadingOption objGetLoadingOption = new SoapInterface.Get_LoadingOption();

            try
            {
                errcode = objGetLoadingOption.Execute(m_objSoapInnerBase, ref OutputData);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                bool blret = DetectReturnBlCode(errcode);
                if (blret)
                    return Return_OK;
                else
                    return Return_NG;
            }
            catch(Exception e)
            {
                debuglog(e.StackTrace);
                debuglog(e.Message);
                debuglog(e.Source);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // フォントの登録状態を取得する
        //----------------------------------------------------------------
        public int Get_FileInf_Font(
                                        cGetFileInfFontIPData InputData,
                                        ref cGetFileInfFontOPData OutputData,
                                        ref int errcode
                                    )
        {
            // Passes InputData to select which font entries are queried; the result mapping
            // matches the other getters.
            SoapInterface.Get_FileInf_Font objGetFileInfFont = new SoapInterface.Get_FileInf_Font();

            try
            {
                errcode = objGetFileInfFont.Execute(m_objSoapInnerBase, InputData, ref OutputData);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                bool blret = DetectReturnBlCode(errcode);
                if (blret)
                    return Return_OK;
                else
                    return Return_NG;
            }
            catch(Exception e)
            {
                debuglog(e.StackTrace);
                debuglog(e.Message);
                debuglog(e.Source);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // マクロ画像の登録状態を取得する
        //----------------------------------------------------------------
        public int Get_FileInf_Macro(
                                        cGetFileInfMacroIPData InputData,
                                        ref cGetFileInfMacroOPData OutputData,
                                        ref int errcode
                                       )
        {
            // Passes InputData to select macro entries; results follow the same OK-only rule.
            SoapInterface.Get_FileInf_Macro objGetFileInfMacro = new SoapInterface.Get_FileInf_Macro();

            try
            {
                errcode = objGetFileInfMacro.Execute(m_objSoapInnerBase, InputData, ref OutputData);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                bool blret = DetectReturnBlCode(errcode);
                if (blret)
                    return Return_OK;
                else
                    return Return_NG;
            }
            catch(Exception e)
            {
                debuglog(e.StackTrace);
                debuglog(e.Message);
                debuglog(e.Source);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }

        }

        //----------------------------------------------------------------
        // <summary>
        // 機器内の操作パネル用Httpサーバを起動する。
        //----------------------------------------------------------------
        public void DevPanel_Start(
                                    long PortNo,
                                    ref int errcode
                                    )
        {
            //非実装
        }
        //----------------------------------------------------------------
        // <summary>
        // 機器内の操作パネル用Httpサーバを停止する
        //----------------------------------------------------------------
        public void DevPanel_End(
                                    ref int errcode
                                )
        {
            //非実装
        }

        //----------------------------------------------------------------
        // <summary>
        // 機器に登録されているアプリの画面データを削除する
        //----------------------------------------------------------------
        public bool DevPanel_DeleteAppScreen(
                                                cDevPanelDeleteAppScreenIPData InputData,
                                                ref int errcode
                                            )
        {
            // Deletes screen data selected by InputData; true only when the converted code is OK.
            SoapInterface.DevPanel_DeleteAppScreen objDelAppScreen = new SoapInterface.DevPanel_DeleteAppScreen();
            
            try
            {
                errcode = objDelAppScreen.Execute(m_objSoapInnerBase, InputData);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                return DetectReturnBlCode(errcode);
            }
            catch(Exception e)
            {
                debuglog(e.StackTrace);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                // errcode is ERR_UNEXP here, so this returns false.
                return DetectReturnBlCode(errcode);
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // 機器に登録されているアプリの画面データ一覧を取得する
        //----------------------------------------------------------------
        public int DevPanel_GetAppScreenList(
                                                cDevPanelGetAppScreenListIPData InputData,
                                                ref cDevPanelGetAppScreenListOPData OutputData,
                                                ref int errcode
                                                )
        {
            // InputData is passed by ref, so the command may change the caller's input object.
            SoapInterface.DevPanel_GetAppScreenList objGetAppScreen = new SoapInterface.DevPanel_GetAppScreenList();

            try
            {
                errcode = objGetAppScreen.Execute(m_objSoapInnerBase, ref InputData, ref OutputData);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                if ((int)eComErrorCode.OK == errcode
                    || (int)eComErrorCode.ERR_COM_RSP_FORMAT == errcode)
                {
                    // On success or a response-format result, the parameter-part size is copied
                    // from the value-part list so both report the same count.
                    OutputData.ListParaInf.ArraySize
                    = OutputData.List.ArraySize;
                }
                return DetectReturnIntCode(ref errcode);
            }
            catch
            {
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // 機器に登録されているアプリの画面データを取得する
        //----------------------------------------------------------------
        public int DevPanel_GetAppScreen(
                                        cDevPanelGetAppScreenIPData InputData,
                                        ref cDevPanelGetAppScreenOPData OutputData,
                                        ref int errcode
                                        )
        {
            // Reads an application screen with up to three SOAP steps: details, document settings,
            // then extension settings. All three fill the same proxy object, and each step's
            // result is checked before the next runs.
            SoapInterface.DevPanel_GetAppScreen_GetApplicationDetails 
                objAppScrnApplicationDetail = new SoapInterface.DevPanel_GetAppScreen_GetApplicationDetails();
            SoapInterface.DevPanel_GetAppScreen_GetApplicationDocumentSetting
                objAppScrnApplicationDocumentSetting = new SoapInterface.DevPanel_GetAppScreen_GetApplicationDocumentSetting();
            SoapInterface.DevPanel_GetAppScreen_GetApplicationExtensionSetting
                objAppScrnApplicationExtensionSetting = new SoapInterface.DevPanel_GetAppScreen_GetApplicationExtensionSetting();

            //----------------------------------------------------------------
            // 出力データプロキシ変数生成
            cDevPanelGetAppScreenOPDataForProxy objAppForPy = new cDevPanelGetAppScreenOPDataForProxy();
            //----------------------------------------------------------------
            try
            {
                //----------------------------------------------------------------
                // Application取得(アプリケーション属性情報、DocumentSetting属性値以外の情報取得)
                errcode = objAppScrnApplicationDetail.Execute(m_objSoapInnerBase, ref InputData, ref objAppForPy);

                // A failure here returns before the document-setting step, leaving OutputData with
                // whatever the caller passed in.
                errcode = (int)ConvInnerErr2APPErr(errcode);

                // Response-format results count as usable data at every step, but the next step
                // overwrites errcode, so the final result reflects the last step that ran.
                if ((int)eComErrorCode.OK == errcode
                    || (int)eComErrorCode.ERR_COM_RSP_FORMAT == errcode)
                {
                    // The value part and the parameter part of the output are both filled from
                    // the one inner AppInfo of the response.
                    OutputData.AppInfo = objAppForPy.AppInnerInfo.AppInfo;
                    // The parameter part is filled from the same inner AppInfo as the value part;
                    // the FirstScreen fields are then set on each from the proxy flag.
                    OutputData.AppInfoParaInf = objAppForPy.AppInnerInfo.AppInfo;

                    // The boolean proxy flag becomes the enum: true gives
                    // eAppInfoFirstScreen_txApp, false gives eAppInfoFirstScreen_None.
                    if (true == objAppForPy.AppInnerInfo.AppInfoProxy.FirstScreenFlag)
                    {
                        OutputData.AppInfo.FirstScreen = eAppInfoFirstScreen.eAppInfoFirstScreen_txApp;
                    }
                    else
                    {
                        OutputData.AppInfo.FirstScreen = eAppInfoFirstScreen.eAppInfoFirstScreen_None;
                    }
                    
                    if (true == objAppForPy.AppInnerInfo.AppInfoProxy.FirstScreenFlag)
                    {
                        OutputData.AppInfoParaInf.FirstScreen = eAppInfoFirstScreen.eAppInfoFirstScreen_txApp;
                    }
                    else
                    {
                        OutputData.AppInfoParaInf.FirstScreen = eAppInfoFirstScreen.eAppInfoFirstScreen_None;
                    }
                }
                else
                {
                    //失敗時にはここから抜ける
                    debuglog("*** DevPanel_GetAppScreen_GetApplicationDetails error[ " + errcode + " ]");
                    // The converted error code is returned as Return_NG, so details are not
                    // combined with later steps.
                    return DetectReturnIntCode(ref errcode);
                }

                //----------------------------------------------------------------
                // DocumentSetting属性値の取得
                errcode = objAppScrnApplicationDocumentSetting.Execute(m_objSoapInnerBase, ref InputData, ref objAppForPy);
                errcode = (int)ConvInnerErr2APPErr(errcode);

                if ((int)eComErrorCode.OK == errcode
                    || (int)eComErrorCode.ERR_COM_RSP_FORMAT == errcode)
                {
                    // Fax and scan setups are copied whole first; the fields below then replace
                    // the values that the proxy carries as enums.
                    OutputData.AppInfo.FaxSetup = objAppForPy.AppInnerInfo.AppInfo.FaxSetup;
                    OutputData.AppInfoParaInf.FaxSetup = objAppForPy.AppInnerInfo.AppInfo.FaxSetup;

                    OutputData.AppInfo.ScanSetup = objAppForPy.AppInnerInfo.AppInfo.ScanSetup;
                    OutputData.AppInfoParaInf.ScanSetup = objAppForPy.AppInnerInfo.AppInfo.ScanSetup;
                    // Fax Format
                    OutputData.AppInfo.FaxSetup.FileForm
                    = (long)objAppForPy.AppInnerInfo.AppInfoProxy.FaxSetup.FileFormEnum;
                    // In the parameter part, 1 means the device gave a value other than None and 0
                    // means None. For example, a fax file-format enum of None gives FileForm 0 in
                    // AppInfoParaInf, while AppInfo.FaxSetup.FileForm holds the enum's numeric
                    // value.
                    if (eEnumFaxFileFormatDefault.eEnumFaxFileFormatDefault_None
                        != objAppForPy.AppInnerInfo.AppInfoProxy.FaxSetup.FileFormEnum)
                    {
                        // The parameter part records only presence, so 1 is written here whatever
                        // the actual format value is.
                        OutputData.AppInfoParaInf.FaxSetup.FileForm = 1;
                    }
                    else
                    {
                        OutputData.AppInfoParaInf.FaxSetup.FileForm = 0;
                    }
                    // Fax Resolution
                    OutputData.AppInfo.FaxSetup.ResolutionFax
                    = (long)objAppForPy.AppInnerInfo.AppInfoProxy.FaxSetup.ResolutionFaxEnum;
                    // Same presence flag for fax resolution.
                    if (eEnumFaxDefault.eEnumFaxDefault_None
                        != objAppForPy.AppInnerInfo.AppInfoProxy.FaxSetup.ResolutionFaxEnum)
                    {
                        OutputData.AppInfoParaInf.FaxSetup.ResolutionFax = 1;
                    }
                    else
                    {
                        OutputData.AppInfoParaInf.FaxSetup.ResolutionFax = 0;
                    }
                    // Scan Format
                    OutputData.AppInfo.ScanSetup.FileForm
                    = (long)objAppForPy.AppInnerInfo.AppInfoProxy.ScanSetup.FileFormEnum;
                    // Same presence flag for the scan file format.
                    if (eEnumFileFormatDefault.eEnumFileFormatDefault_None
                        != objAppForPy.AppInnerInfo.AppInfoProxy.ScanSetup.FileFormEnum)
                    {
                        OutputData.AppInfoParaInf.ScanSetup.FileForm = 1;
                    }
                    else
                    {
                        OutputData.AppInfoParaInf.ScanSetup.FileForm = 0;
                    }
                    // Scan Resolution
                    OutputData.AppInfo.ScanSetup.ResolutionScan
                    = (long)objAppForPy.AppInnerInfo.AppInfoProxy.ScanSetup.ResolutionScanEnum;
                    // Same presence flag for scan resolution.
                    if (eEnumDefault.eEnumDefault_None
                        != objAppForPy.AppInnerInfo.AppInfoProxy.ScanSetup.ResolutionScanEnum)
                    {
                        OutputData.AppInfoParaInf.ScanSetup.ResolutionScan = 1;
                    }
                    else
                    {
                        OutputData.AppInfoParaInf.ScanSetup.ResolutionScan = 0;
                    }
                    // Scan Color
                    OutputData.AppInfo.ScanSetup.Color
                    = (long)objAppForPy.AppInnerInfo.AppInfoProxy.ScanSetup.ColorEnum;
                    // Same presence flag for the scan color mode.
                    if (eEnumColorModeDefault.eEnumColorModeDefault_None
                        != objAppForPy.AppInnerInfo.AppInfoProxy.ScanSetup.ColorEnum)
                    {
                        OutputData.AppInfoParaInf.ScanSetup.Color = 1;
                    }
                    else
                    {
                        OutputData.AppInfoParaInf.ScanSetup.Color = 0;
                    }
                }
                else
                {
                    //失敗時にはここから抜ける
                    debuglog("*** DevPanel_GetAppScreen_GetApplicationDocumentSetting error[ " + errcode + " ]");
                    // A document-setting failure returns here; the details already copied into
                    // OutputData stay in place.
                    return DetectReturnIntCode(ref errcode);
                }

                //----------------------------------------------------------------
                // 初期画面指定無しの場合、Extension_Setting取得しない
                //
                // Setup情報取得モードの場合もスキップする
                //

                if (0 == OutputData.AppInfo.SetupScrn.InfoGetType
                    && eAppInfoFirstScreen.eAppInfoFirstScreen_None != OutputData.AppInfo.FirstScreen)
                {
                    //----------------------------------------------------------------
                    // 操作パネル設定の取得
                    errcode = objAppScrnApplicationExtensionSetting.Execute(m_objSoapInnerBase, ref InputData, ref objAppForPy);
                    // This step runs only when InfoGetType from the first step is 0 and the first
                    // screen is not None. Otherwise errcode keeps the document step's result,
                    // which then becomes the method's result.
                    errcode = (int)ConvInnerErr2APPErr(errcode);

                    if ((int)eComErrorCode.OK == errcode
                        || (int)eComErrorCode.ERR_COM_RSP_FORMAT == errcode)
                    {
                        // Setup screen data from the extension step replaces what the details step
                        // left, in both the value and parameter parts.
                        OutputData.AppInfo.SetupScrn
                        = objAppForPy.AppInnerInfo.AppInfo.SetupScrn;
                        OutputData.AppInfoParaInf.SetupScrn
                        = objAppForPy.AppInnerInfo.AppInfo.SetupScrn;
                    }
                    else
                    {
                        //失敗時にはここから抜ける
                        debuglog("*** DevPanel_GetAppScreen_GetApplicationExtensionSetting error[ " + errcode + " ]");
                        return DetectReturnIntCode(ref errcode);
                    }
                }


                // DevPanel_GetAppScreen_GenerateAppAddrScrn
                DevPanel_GetAppScreen_GenerateAppAddrScrn(ref OutputData.AppInfo);
                // Both parts get AppAddrScrn copied from the first entry of
                // AppAddrRoot.AppAddrScrn when that array is non-empty; with a null or empty array
                // nothing changes.
                DevPanel_GetAppScreen_GenerateAppAddrScrn(ref OutputData.AppInfoParaInf);

                // Returns the result of the last step executed; a response-format result here
                // becomes Return_OKPARA.
                return DetectReturnIntCode(ref errcode);
            }
            catch(Exception e)
            {
                debuglog(e.StackTrace);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return DetectReturnIntCode(ref errcode);
            }                           
        }

        //----------------------------------------------------------------
        // <summary>
        // 機器の動作設定を登録する
        //----------------------------------------------------------------
        public int DevPanel_SetDeviceSetting(
                                                cDevPanelDeviceSettingIPData InputData,
                                                ref cDevPanelDeviceSettingOPData OutputData,
                                                ref int errcode
                                                )
        {
            // Sends the device settings from InputData; the device's reply fills OutputData.
            SoapInterface.DevPanel_SetDeviceSetting objSetDevSetting = new SoapInterface.DevPanel_SetDeviceSetting();
            try
            {
                errcode = objSetDevSetting.Execute(m_objSoapInnerBase, InputData, ref OutputData);
                // The parameter part is copied from the value part before the error check, so it
                // is set even when the request failed.
                OutputData.DeviceSettingParaInf = OutputData.DeviceSetting;
                errcode = (int)ConvInnerErr2APPErr(errcode);

                // Response-format results become Return_OKPARA; other non-OK codes give Return_NG.
                return DetectReturnIntCode(ref errcode);
            }
            catch
            {
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }                           
        }

        //----------------------------------------------------------------
        // <summary>
        // 機器の動作設定を取得する
        //----------------------------------------------------------------
        public int DevPanel_GetDeviceSetting(
                                                ref cDevPanelDeviceSettingOPData OutputData,
                                                ref int errcode
                                                )
        {
            SoapInterface.DevPanel_GetDeviceSetting objGetDevSetting = new SoapInterface.DevPanel_GetDeviceSetting();

            try
            {
                // Reads settings into OutputData through the shared session.
                errcode = objGetDevSetting.Execute(m_objSoapInnerBase, ref OutputData);
                // Done before the result is examined, matching the set operation.
                OutputData.DeviceSettingParaInf = OutputData.DeviceSetting;
                errcode = (int)ConvInnerErr2APPErr(errcode);
                return DetectReturnIntCode(ref errcode);
            }
            catch
            {
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // 機器にアプリの画面を登録する
        // ＞DevPanel_SetAppScreen_SetApplication
        // ＞DevPanel_SetAppScreen_SetApplicationDocumentSetting
        // ＞DevPanel_SetAppScreen_SetApplicationExtensionSetting
        //----------------------------------------------------------------
        public int DevPanel_SetAppScreen(
                                            cDevPanelSetAppScreenIPData InputData,
                                            ref cDevPanelSetAppScreenOPData OutputData,
                                            ref int errcode
                                        )
        {
            // Registers an application screen in three SOAP steps: add the application, set
            // document settings, then optionally set extension settings. Before sending, native
            // arrays are rebuilt, special values are converted to proxy enums, and table-driven
            // parameter checks run.
            SoapInterface.DevPanel_SetAppScreen objSetAppScreen = new SoapInterface.DevPanel_SetAppScreen();
            SoapInterface.DevPanel_SetAppScreen_DocumentSetting objDocumentSetting = new SoapInterface.DevPanel_SetAppScreen_DocumentSetting();
            SoapInterface.DevPanel_SetAppScreen_ExtensionSetting objExtensionSetting = new SoapInterface.DevPanel_SetAppScreen_ExtensionSetting();

            // Pointer and counters reused across the array rebuild blocks below; nested levels use
            // their own local pointers.
            IntPtr workPtr;
            int cnt;
            int cnt_t;

            //Apperance.ocx 翻訳
            object tmp = null;

            //
            // INPUT DATA 変数展開
            //
            // AppCategory
            //以下、エラーパラメータのNoneをやめる処理。詳細は、デバイス仕様参照のこと。
            if ((null != InputData.AppInfo.AppAddrRoot.AppAddrScrn
                    && 0 != InputData.AppInfo.AppAddrRoot.AppAddrScrn.Length)
                || IntPtr.Zero.Equals(InputData.AppInfo.AppAddrRoot.AppAddrScrnPtr))
            {
            }
            else
            {
                // AppAddrScrn and SetupRoot.SetupScrn are sized by AppAddrRoot.CategoryNum,
                // SetupScrn.SetUpItem by SetupScrn.ItemNum.
                InputData.AppInfo.AppAddrRoot.AppAddrScrn = new cAppAddrScrn[InputData.AppInfo.AppAddrRoot.CategoryNum];

                // Reached only when the managed AppAddrScrn array is empty or null and its pointer
                // is non-zero; elements are read contiguously from that pointer.
                workPtr = InputData.AppInfo.AppAddrRoot.AppAddrScrnPtr;

                for (cnt = 0;
                     cnt < InputData.AppInfo.AppAddrRoot.AppAddrScrn.Length;
                     cnt++)
                {
                    InputData.AppInfo.AppAddrRoot.AppAddrScrn[cnt] = new cAppAddrScrn();
                    InputData.AppInfo.AppAddrRoot.AppAddrScrn[cnt] = (cAppAddrScrn)Marshal.PtrToStructure(workPtr,
                                                                                          typeof(cAppAddrScrn));
                    // Advances by one marshaled cAppAddrScrn, so a count larger than the native
                    // block would read past it.
                    workPtr = (IntPtr)((long)workPtr + Marshal.SizeOf(InputData.AppInfo.AppAddrRoot.AppAddrScrn[cnt]));
                }
            }
            // SetupItem
            if ((null != InputData.AppInfo.SetupScrn.SetUpItem
                    && 0 != InputData.AppInfo.SetupScrn.SetUpItem.Length)
                || IntPtr.Zero.Equals(InputData.AppInfo.SetupScrn.SetUpItemPtr))
            {
            }
            else
            {
                // Setup items are sized by ItemNum. Each item then rebuilds its own Selection
                // array from its own pointer.
                InputData.AppInfo.SetupScrn.SetUpItem = new cSetupItem[InputData.AppInfo.SetupScrn.ItemNum];

                workPtr = InputData.AppInfo.SetupScrn.SetUpItemPtr;

                for (cnt = 0;
                     cnt < InputData.AppInfo.SetupScrn.SetUpItem.Length;
                     cnt++)
                {
                    InputData.AppInfo.SetupScrn.SetUpItem[cnt] = new cSetupItem();
                    // The marshaled cSetupItem carries SelectionNum and SelectionPtr, which the
                    // inner loop uses to read the selections.
                    InputData.AppInfo.SetupScrn.SetUpItem[cnt] = (cSetupItem)Marshal.PtrToStructure(workPtr,
                                                                                          typeof(cSetupItem));
                    //SelectInfo.Selection
                    InputData.AppInfo.SetupScrn.SetUpItem[cnt].SelectInfo.Selection
                    = new cSelection[InputData.AppInfo.SetupScrn.SetUpItem[cnt].SelectInfo.SelectionNum];

                    // A separate pointer walks this item's selections, so the outer pointer stays
                    // on the item array.
                    IntPtr workPtr2 = InputData.AppInfo.SetupScrn.SetUpItem[cnt].SelectInfo.SelectionPtr;

                    for (cnt_t = 0;
                         cnt_t < InputData.AppInfo.SetupScrn.SetUpItem[cnt].SelectInfo.Selection.Length;
                         cnt_t++)
                    {
                        InputData.AppInfo.SetupScrn.SetUpItem[cnt].SelectInfo.Selection[cnt_t] = new cSelection();

                        InputData.AppInfo.SetupScrn.SetUpItem[cnt].SelectInfo.Selection[cnt_t]
                        = (cSelection)Marshal.PtrToStructure(workPtr2,
                                                             typeof(cSelection));
                        // Steps one cSelection at a time: with SelectionNum 3 and element size S,
                        // reads come from SelectionPtr, +S and +2S.
                        workPtr2 = (IntPtr)((long)workPtr2 + Marshal.SizeOf(InputData.AppInfo.SetupScrn.SetUpItem[cnt].SelectInfo.Selection[cnt_t]));

                    }

                    // The outer pointer advances by the size of one cSetupItem only after that
                    // item's selections have been read.
                    workPtr = (IntPtr)((long)workPtr + Marshal.SizeOf(InputData.AppInfo.SetupScrn.SetUpItem[cnt]));
                }
            }
            // SetupRoot
            if ((null != InputData.AppInfo.SetupRoot.SetupScrn
                    && 0 != InputData.AppInfo.SetupRoot.SetupScrn.Length)
                || IntPtr.Zero.Equals(InputData.AppInfo.SetupRoot.SetupScrnPtr))
            {
            }
            else
            {
                // SetupRoot screens are counted by AppAddrRoot.CategoryNum rather than a count of
                // their own, so the two arrays are expected to have the same length.
                InputData.AppInfo.SetupRoot.SetupScrn = new cSetupScrn[InputData.AppInfo.AppAddrRoot.CategoryNum];

                workPtr = InputData.AppInfo.SetupRoot.SetupScrnPtr;

                for (cnt = 0;
                     cnt < InputData.AppInfo.SetupRoot.SetupScrn.Length;
                     cnt++)
                {
                    InputData.AppInfo.SetupRoot.SetupScrn[cnt] = new cSetupScrn();
                    InputData.AppInfo.SetupRoot.SetupScrn[cnt] = (cSetupScrn)Marshal.PtrToStructure(workPtr,
                                                                                          typeof(cSetupScrn));
                    //SetUpItem
                    InputData.AppInfo.SetupRoot.SetupScrn[cnt].SetUpItem
                    = new cSetupItem[InputData.AppInfo.SetupRoot.SetupScrn[cnt].ItemNum];

                    // Each screen's items are sized by that screen's ItemNum and read from its
                    // SetUpItemPtr.
                    IntPtr workPtr1 = InputData.AppInfo.SetupRoot.SetupScrn[cnt].SetUpItemPtr;

                    for (cnt_t = 0;
                         cnt_t < InputData.AppInfo.SetupRoot.SetupScrn[cnt].SetUpItem.Length;
                         cnt_t++)
                    {
                        InputData.AppInfo.SetupRoot.SetupScrn[cnt].SetUpItem[cnt_t] = new cSetupItem();
                        InputData.AppInfo.SetupRoot.SetupScrn[cnt].SetUpItem[cnt_t]
                        = (cSetupItem)Marshal.PtrToStructure(workPtr1,
                                                             typeof(cSetupItem));
                        //SelectInfo.Selection
                        InputData.AppInfo.SetupRoot.SetupScrn[cnt].SetUpItem[cnt_t].SelectInfo.Selection
                        = new cSelection[InputData.AppInfo.SetupRoot.SetupScrn[cnt].SetUpItem[cnt_t].SelectInfo.SelectionNum];

                        // Third level: each item's selections come from its own SelectionPtr and
                        // SelectionNum.
                        IntPtr workPtr2 = InputData.AppInfo.SetupRoot.SetupScrn[cnt].SetUpItem[cnt_t].SelectInfo.SelectionPtr;

                        for (int cnt_tt = 0;
                             cnt_tt < InputData.AppInfo.SetupRoot.SetupScrn[cnt].SetUpItem[cnt_t].SelectInfo.Selection.Length;
                             cnt_tt++)
                        {
                            InputData.AppInfo.SetupRoot.SetupScrn[cnt].SetUpItem[cnt_t].SelectInfo.Selection[cnt_tt]
                            = new cSelection();

                            InputData.AppInfo.SetupRoot.SetupScrn[cnt].SetUpItem[cnt_t].SelectInfo.Selection[cnt_tt]
                            = (cSelection)Marshal.PtrToStructure(workPtr2,
                                                                 typeof(cSelection));

                            // Advances within the selection block of the current item only.
                            workPtr2 = (IntPtr)((long)workPtr2 + Marshal.SizeOf(InputData.AppInfo.SetupRoot.SetupScrn[cnt].SetUpItem[cnt_t].SelectInfo.Selection[cnt_tt]));
                        }

                        workPtr1 = (IntPtr)((long)workPtr1 + Marshal.SizeOf(InputData.AppInfo.SetupRoot.SetupScrn[cnt].SetUpItem[cnt_t]));
                    }

                    // Moves to the next cSetupScrn once all of that screen's items and selections
                    // have been read.
                    workPtr = (IntPtr)((long)workPtr + Marshal.SizeOf(InputData.AppInfo.SetupRoot.SetupScrn[cnt]));
                }
            }

            //空だったら
            if (InputData.AppInfo.AppCommOpenAPI.Version.Major == 0
                && InputData.AppInfo.AppCommOpenAPI.Version.Minor == 0)
            {
                //機器バージョンを入力してあげる。
                InputData.AppInfo.AppCommOpenAPI.Version.Major = ((DRADEVIO.OpenAPISDK.BaseLayer.DataModels.Version)m_objSoapInnerBase.m_OapVersion).Major;
                // A requested version of 0.0 is replaced with the session's current version, read
                // from m_OapVersion. For example, a caller leaving Major and Minor at 0 sends
                // whatever Major and Minor the session holds.
                InputData.AppInfo.AppCommOpenAPI.Version.Minor = ((DRADEVIO.OpenAPISDK.BaseLayer.DataModels.Version)m_objSoapInnerBase.m_OapVersion).Minor;
            }


            // The input proxy carries both the caller's AppInfo and the enum-typed proxy fields
            // filled below; the output proxy supplies AppInnerParaInfo for the check array.
            cDevPanelSetAppScreenIPDataForProxy objAppForPy = new cDevPanelSetAppScreenIPDataForProxy();
            cDevPanelSetAppScreenOPDataForProxy objAppForPyOut = new cDevPanelSetAppScreenOPDataForProxy();

            //とりあえずテンポラリの変数にいれておく
            objAppForPy.CreateCondition = InputData.CreateCondition;
            // The caller's AppInfo is placed in the proxy before the enum fields are converted, so
            // the steps below work on the proxy copy.
            objAppForPy.AppInfoInner.AppInfo = InputData.AppInfo;


            //特殊パラメータの変換
            //Common
            //Fax ユーザBoxへ送信時のファイル形式
            if (false == ChangeValue_APP2Proxy((objAppForPy.AppInfoInner.AppInfoProxy.FaxSetup.FileFormEnum),
                                               InputData.AppInfo.FaxSetup.FileForm,
                                               ref tmp))
            {
                // Reached when ChangeValue_APP2Proxy finds no proxy enum member equal to the
                // reduced FileForm value. ERR_PARA maps to Return_NG, and nothing has been sent to
                // the device yet.
                debuglog("    [ERR_PARA]SetApplicationDocumentSetting    DocumentSettingInfo.Fax.FileFormat.Default");
                errcode = (int)eComErrorCode.ERR_PARA;
                return DetectReturnIntCode(ref  errcode);
            }
            else
            {
                // On success tmp holds a boxed member of the proxy's own enum type, so this
                // unboxing cast matches. tmp is reused and overwritten by each conversion below.
                objAppForPy.AppInfoInner.AppInfoProxy.FaxSetup.FileFormEnum = (eEnumFaxFileFormatDefault)tmp;
            }

            //Fax 解像度
            if (false == ChangeValue_APP2Proxy((objAppForPy.AppInfoInner.AppInfoProxy.FaxSetup.ResolutionFaxEnum),
                                                InputData.AppInfo.FaxSetup.ResolutionFax,
                                                ref tmp))
            {
                // Same rejection for a fax resolution value with no matching proxy enum member.
                debuglog("    [ERR_PARA]SetApplicationDocumentSetting    DocumentSettingInfo.Fax.ResolutionFax.Default");
                errcode = (int)eComErrorCode.ERR_PARA;
                return DetectReturnIntCode(ref  errcode);
            }
            else
            {
                objAppForPy.AppInfoInner.AppInfoProxy.FaxSetup.ResolutionFaxEnum = (eEnumFaxDefault)tmp;
            }

            //Scr ユーザBoxへ送信時のファイル形式
            if (false == ChangeValue_APP2Proxy((objAppForPy.AppInfoInner.AppInfoProxy.ScanSetup.FileFormEnum),
                                               InputData.AppInfo.ScanSetup.FileForm,
                                               ref tmp))
            {
                // Same rejection for a scan file format value.
                debuglog("    [ERR_PARA]SetApplicationDocumentSetting    DocumentSettingInfo.Scan.FileForm.Default");
                errcode = (int)eComErrorCode.ERR_PARA;
                return DetectReturnIntCode(ref  errcode);
            }
            else
            {
                objAppForPy.AppInfoInner.AppInfoProxy.ScanSetup.FileFormEnum = (eEnumFileFormatDefault)tmp;
            }
            //Scr 解像度
            if (false == ChangeValue_APP2Proxy((objAppForPy.AppInfoInner.AppInfoProxy.ScanSetup.ResolutionScanEnum),
                                                InputData.AppInfo.ScanSetup.ResolutionScan,
                                                ref tmp))
            {
                // Same rejection for a scan resolution value.
                debuglog("    [ERR_PARA]SetApplicationDocumentSetting    DocumentSettingInfo.Scan.ResolutionScan.Default");
                errcode = (int)eComErrorCode.ERR_PARA;
                return DetectReturnIntCode(ref  errcode);
            }
            else
            {
                objAppForPy.AppInfoInner.AppInfoProxy.ScanSetup.ResolutionScanEnum = (eEnumDefault)tmp;
            }
            //Scr カラーモード
            if (false == ChangeValue_APP2Proxy((objAppForPy.AppInfoInner.AppInfoProxy.ScanSetup.ColorEnum),
                                               InputData.AppInfo.ScanSetup.Color,
                                               ref tmp))
            {
                // Same rejection for a scan color mode value.
                debuglog("    [ERR_PARA]SetApplicationDocumentSetting    DocumentSettingInfo.Scan.ColorMode.Default");
                errcode = (int)eComErrorCode.ERR_PARA;
                return DetectReturnIntCode(ref  errcode);
            }
            else
            {
                objAppForPy.AppInfoInner.AppInfoProxy.ScanSetup.ColorEnum = (eEnumColorModeDefault)tmp;
            }

            //初期画面指定
            if (eAppInfoFirstScreen.eAppInfoFirstScreen_None == InputData.AppInfo.FirstScreen)
            {
                // eAppInfoFirstScreen_None sends false; eAppInfoFirstScreen_txApp sends true; any
                // other value is also sent as false.
                objAppForPy.AppInfoInner.AppInfoProxy.FirstScreenFlag = false;
            }
            else if (eAppInfoFirstScreen.eAppInfoFirstScreen_txApp == InputData.AppInfo.FirstScreen)
            {
                objAppForPy.AppInfoInner.AppInfoProxy.FirstScreenFlag = true;
            }
            else
            {
                //不正の場合
                objAppForPy.AppInfoInner.AppInfoProxy.FirstScreenFlag = false;
            }

            // 出力データテンポラリ作成           
            //----------------------------------------------------------------
            object[] dataArray = { InputData, OutputData.AppParaInfo };
            //出力データテンポラリ作成
            int ulIndex = 0;
            // Boxed index passed to the checkers; it holds 0 and is not updated when the device
            // later assigns an index.
            object[] cSetAppScrn_AppIndex = new object[] { ulIndex };

            // 出力データテンポラリ作成                 
            object[] dataArrayApp = { objAppForPy, objAppForPyOut.AppInnerParaInfo };

            //文字列化
            String strTBL = GetAppDocSettingTBL(objAppForPy);
            // パラメータチェック
            //----------------------------------------------------------------
            try
            {
                //security
                errcode = DevPanelParamChecker("DevPanel_SetAppScreen_SetApplication", dataArrayApp, cSetAppScrn_AppIndex);
                // First check: only the application name is tested, and an empty name gives
                // eReturnCode_ER_PARAMETER, which converts to ERR_PARA.
                errcode = (int)ConvInnerErr2APPErr(errcode);

                if ((int)eComErrorCode.OK != errcode)
                {
                    return DetectReturnIntCode(ref errcode);
                }

                //Proxy初期化
                cDevPanelSetAppScreenIPDataForProxy objAppForPy_Tmp = new cDevPanelSetAppScreenIPDataForProxy();
                // A copy of objAppForPy, so the -1 rewrites below reach only the table check,
                // not what is sent to the device.
                objAppForPy_Tmp.CreateCondition = objAppForPy.CreateCondition;
                objAppForPy_Tmp.AppInfoInner = objAppForPy.AppInfoInner;

                //
                //特殊文字列への対応
                //
                //Fax 初段判定用
                if (eEnumFaxFileFormatDefault.eEnumFaxFileFormatDefault_None
                    == objAppForPy_Tmp.AppInfoInner.AppInfoProxy.FaxSetup.FileFormEnum)
                {
                    // A None field becomes -1 because the table check requires -1 at every "_XX"
                    // position. strTBL was built from the unmodified proxy, where None produced
                    // "_XX".
                    objAppForPy_Tmp.AppInfoInner.AppInfoProxy.FaxSetup.FileFormEnum = (eEnumFaxFileFormatDefault)(-1);
                }
                if (eEnumFaxDefault.eEnumFaxDefault_None
                    == objAppForPy_Tmp.AppInfoInner.AppInfoProxy.FaxSetup.ResolutionFaxEnum)
                {
                    objAppForPy_Tmp.AppInfoInner.AppInfoProxy.FaxSetup.ResolutionFaxEnum = (eEnumFaxDefault)(-1);
                }
                if (eEnumFileFormatDefault.eEnumFileFormatDefault_None
                    == objAppForPy_Tmp.AppInfoInner.AppInfoProxy.ScanSetup.FileFormEnum)
                {
                    objAppForPy_Tmp.AppInfoInner.AppInfoProxy.ScanSetup.FileFormEnum = (eEnumFileFormatDefault)(-1);
                }
                if (eEnumDefault.eEnumDefault_None
                    == objAppForPy_Tmp.AppInfoInner.AppInfoProxy.ScanSetup.ResolutionScanEnum)
                {
                    objAppForPy_Tmp.AppInfoInner.AppInfoProxy.ScanSetup.ResolutionScanEnum = (eEnumDefault)(-1);
                }
                if (eEnumColorModeDefault.eEnumColorModeDefault_None
                    == objAppForPy_Tmp.AppInfoInner.AppInfoProxy.ScanSetup.ColorEnum)
                {
                    objAppForPy_Tmp.AppInfoInner.AppInfoProxy.ScanSetup.ColorEnum = (eEnumColorModeDefault)(-1);
                }


                // The table check sees the rewritten proxy; objAppForPy itself is what the add and
                // document steps later send.
                dataArrayApp[0] = objAppForPy_Tmp;

                //security
                errcode = DevPanelParamChecker(strTBL, dataArrayApp, cSetAppScrn_AppIndex);
                // strTBL names which of the five settings are present, for example
                // "..._FF_XX_SF_SR_XX". The checker verifies that each field agrees with its
                // token.
                errcode = (int)ConvInnerErr2APPErr(errcode);

                if ((int)eComErrorCode.OK != errcode)
                {
                    return DetectReturnIntCode(ref errcode);
                }

                //Setup情報取得モードの場合もスキップ処理を行う
                if (eAppInfoFirstScreen.eAppInfoFirstScreen_None != InputData.AppInfo.FirstScreen
                    && 0 == InputData.AppInfo.SetupScrn.InfoGetType)
                {
                    // Security
                    errcode = DevPanel_SetupScreen_ExtensionSetting_ParamChecker("SetApplicationExtensionSettingParameterCheckTBL", dataArray, cSetAppScrn_AppIndex);
                    // Extension parameters are checked only under the same condition that later
                    // sends them: first screen set and InfoGetType 0. The check requires ItemNum
                    // and SelectionNum to match the rebuilt array lengths.
                    errcode = (int)ConvInnerErr2APPErr(errcode);
                    if ((int)eComErrorCode.OK != errcode)
                    {
                        return DetectReturnIntCode(ref errcode);
                    }
                }

                // Add App
                //----------------------------------------------------------------
                errcode = objSetAppScreen.Execute(m_objSoapInnerBase, ref objAppForPy, ref OutputData);
                // The add step sends the proxy; a non-OK result, including a response-format
                // result, stops here before document settings are sent.
                errcode = (int)ConvInnerErr2APPErr(errcode);
                if ((int)eComErrorCode.OK != errcode)
                {
                    debuglog("*** DevPanel_SetAppScreen_SetApplication error[ " + errcode + " ]");
                    return DetectReturnIntCode(ref errcode);
                }
                // The parameter part of the output starts as the application info that was sent.
                OutputData.AppParaInfo = objAppForPy.AppInfoInner.AppInfo;

                //-----------------------------
                //Index取得
                ulIndex = (int)OutputData.Index;

                //Index書き下し
                OutputData.Index = ulIndex;
                // The device-assigned index is written into the input and into both parts of the
                // proxy. The document step, which receives objAppForPy, and the extension step,
                // which receives InputData, then refer to the same application.
                InputData.AppInfo.AppInfoMini.Index = ulIndex;
                objAppForPy.AppInfoInner.AppInfo.AppInfoMini.Index = ulIndex;
                objAppForPy.AppInfoInner.AppInfoProxy.AppInfoMini.Index = ulIndex;


                //--------------------------
                // ドキュメント設定
                // Scan,Fax Format,Resolutionのみ対応
                errcode = objDocumentSetting.Execute(m_objSoapInnerBase, strTBL, ref objAppForPy, ref OutputData);
                // The document step is driven by the same table string used in the check, so only
                // settings present in strTBL are sent.
                errcode = (int)ConvInnerErr2APPErr(errcode);
                if ((int)eComErrorCode.OK != errcode)
                {
                    debuglog("*** DevPanel_SetAppScreen_SetApplicationDocumentSetting error[ " + errcode + " ]");
                    return DetectReturnIntCode(ref errcode);
                }
                OutputData.AppParaInfo.FaxSetup = objAppForPy.AppInfoInner.AppInfo.FaxSetup;
                OutputData.AppParaInfo.ScanSetup = objAppForPy.AppInfoInner.AppInfo.ScanSetup;
                if (eEnumFaxFileFormatDefault.eEnumFaxFileFormatDefault_None
                    != objAppForPy.AppInfoInner.AppInfoProxy.FaxSetup.FileFormEnum)
                {
                    // Unlike DevPanel_GetAppScreen, these flags are only raised to 1. Fields whose
                    // proxy enum is None keep the value copied from the proxy setup just above
                    // instead of being reset to 0.
                    OutputData.AppParaInfo.FaxSetup.FileForm = 1;
                }
                if (eEnumFaxDefault.eEnumFaxDefault_None
                    != objAppForPy.AppInfoInner.AppInfoProxy.FaxSetup.ResolutionFaxEnum)
                {
                    OutputData.AppParaInfo.FaxSetup.ResolutionFax = 1;
                }
                if (eEnumFileFormatDefault.eEnumFileFormatDefault_None
                    != objAppForPy.AppInfoInner.AppInfoProxy.ScanSetup.FileFormEnum)
                {
                    OutputData.AppParaInfo.ScanSetup.FileForm = 1;
                }
                if (eEnumDefault.eEnumDefault_None
                    != objAppForPy.AppInfoInner.AppInfoProxy.ScanSetup.ResolutionScanEnum)
                {
                    OutputData.AppParaInfo.ScanSetup.ResolutionScan = 1;
                }
                if (eEnumColorModeDefault.eEnumColorModeDefault_None
                    != objAppForPy.AppInfoInner.AppInfoProxy.ScanSetup.ColorEnum)
                {
                    OutputData.AppParaInfo.ScanSetup.Color = 1;
                }


                //----------------------------------------------------------------
                //Setup情報取得モードの場合もスキップ処理を行う
                if (eAppInfoFirstScreen.eAppInfoFirstScreen_None != InputData.AppInfo.FirstScreen
                    && 0 == InputData.AppInfo.SetupScrn.InfoGetType)
                {
                    // Extension Setting
                    errcode = objExtensionSetting.Execute(m_objSoapInnerBase, ref InputData, ref OutputData);

                    // The extension result code becomes the method's final result.
                    errcode = (int)ConvInnerErr2APPErr(errcode);
                }

                // If the extension step ran, its converted code decides the result; otherwise
                // errcode still holds the document step's OK.
                return DetectReturnIntCode(ref errcode);
            }
            catch(Exception e)
            {
                debuglog(e.StackTrace);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return DetectReturnIntCode(ref  errcode);
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // OAPIが使用できる機能を取得する。
        //----------------------------------------------------------------
        public int Get_SupportFunction(
                                        ref cGetSupportFunctionOPData OutputData, 
                                        ref int errcode
                                        )
        {
            // Reads the supported functions through the shared session.
            SoapInterface.Get_SupportFunction objGetSupportFunction = new SoapInterface.Get_SupportFunction();

            try
            {

                errcode = objGetSupportFunction.Execute(m_objSoapInnerBase, ref OutputData);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                if ((int)eComErrorCode.OK == errcode
                    || (int)eComErrorCode.ERR_COM_RSP_FORMAT == errcode)
                {
                    // The parameter part mirrors the value part only when data came back: on OK or
                    // on a response-format result.
                    OutputData.SupportParaInf = OutputData.SupportFunction;
                }
                return DetectReturnIntCode(ref errcode);
            }
            catch
            {
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // スキャナのメインテナンスを行う。
        //----------------------------------------------------------------
        public bool DevPanel_EditManuSetup_Scan(
                                                    cDevPanelEditManuSetupScanIPData InputData,
                                                    ref cDevPanelEditManuSetupScanOPData OutputData,
                                                    ref int errcode
                                                )
        {
            //非実装
            return true;
        }

        //----------------------------------------------------------------
        // <summary>
        // 機器が保持するTLS(SSL)通信の公開鍵・サーバ証明書を取得する。
        //----------------------------------------------------------------
        public int Get_DevSSLCertificate(
                                            ref cGetDevSSLCertificateOPData outputData,
                                            ref int errcode
                                        )
        {
            // Getter for the device's SSL certificate; only an exact OK maps to Return_OK.
            SoapInterface.Get_DevSSLCertificate objGetDevSSLCert = new SoapInterface.Get_DevSSLCertificate(); 
            try {
                errcode = objGetDevSSLCert.Execute(m_objSoapInnerBase, ref outputData);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                                
                bool blret = DetectReturnBlCode(errcode);
                if (blret)
                    return Return_OK;
                else
                    return Return_NG;
            }
            catch (Exception e)
            {
                debuglog(e.StackTrace);
                debuglog(e.Message);
                debuglog(e.Source);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }

        }
        //----------------------------------------------------------------
        // <summary>
        // システム接続情報を取得する
        //----------------------------------------------------------------
        public int Get_SystemConnection(
                                            ref cGetSystemConnection OutputData,
                                            ref int errcode
                                        )
        {
            // Same execute, convert and map sequence for system connection information.
            SoapInterface.Get_SystemConnection objGetSystemConnection = new SoapInterface.Get_SystemConnection();

            try
            {
                errcode = objGetSystemConnection.Execute(m_objSoapInnerBase , ref OutputData );
                errcode = (int)ConvInnerErr2APPErr( errcode );

                bool blret = DetectReturnBlCode(errcode);
                if (blret)
                    return Return_OK;
                else
                    return Return_NG;
            }
            catch (Exception e)
            {
                debuglog(e.StackTrace);
                debuglog(e.Message);
                debuglog(e.Source);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // 機器の印刷状態及びメッセージが期待した状態になっているかを確認します。
        //----------------------------------------------------------------
        public int Get_DeviceStatus(
                                        ref cGetDeviceStatusOPData OutputData,
                                        ref int errcode
                                    )
        {
            // Same sequence for the current device status.
            SoapInterface.Get_DeviceStatus objGetDeviceStatus = new SoapInterface.Get_DeviceStatus();

            try
            {
                errcode = objGetDeviceStatus.Execute(m_objSoapInnerBase, ref OutputData);
                errcode = (int)ConvInnerErr2APPErr(errcode);

                bool blret = DetectReturnBlCode(errcode);
                if (blret)
                    return Return_OK;
                else
                    return Return_NG;
            }
            catch (Exception e)
            {
                debuglog(e.StackTrace);
                debuglog(e.Message);
                debuglog(e.Source);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // ジョブの実行・終了に、結果通知先のホストサーバへ通知する「ジョブID通知」の設定及び解除を行う
        //----------------------------------------------------------------
        public bool Set_JobID_Report(
                                            bool fEnable,
                                            bool OverWrite,
                                            string strHost,
                                            long lPortNo,
                                            ref int errcode
                                      )
        {

            // One of two commands runs depending on fEnable; both return an inner code converted
            // the same way.
            try
            {
                //設定
                if (fEnable)
                {
                    SoapInterface.Set_JobID_Report_SetJobIdNotification objSetJobIdNotification = new SoapInterface.Set_JobID_Report_SetJobIdNotification();
                    // OverWrite, host and port go only to the enabling command.
                    errcode = objSetJobIdNotification.Execute(m_objSoapInnerBase, OverWrite, strHost, lPortNo);
                }
                //解除
                else
                {
                    SoapInterface.Set_JobID_Report_CancelJobIdNotification objCancelJobIdNotification = new SoapInterface.Set_JobID_Report_CancelJobIdNotification();
                    // Disabling ignores OverWrite, strHost and lPortNo; only the session is
                    // passed.
                    errcode = objCancelJobIdNotification.Execute(m_objSoapInnerBase);
                }


                errcode = (int)ConvInnerErr2APPErr(errcode);
                // True only for an exact OK, for both the enable and the disable path.
                return DetectReturnBlCode(errcode);

            }
            catch (Exception e)
            {
                debuglog(e.StackTrace);
                debuglog(e.Message);
                debuglog(e.Source);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return DetectReturnBlCode(errcode);
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // ハンドルの登録を行います。
        //----------------------------------------------------------------
        public int Reserve_EventReport(
                                        cTargetStatus Status,
                                        string strHost,
                                        long lPort,
                                        ref int errcode
                                        )
        {
            // Status is passed by ref, so the command may update the caller's copy.
            SoapInterface.Reserve_EventReport objReserveEventReport = new SoapInterface.Reserve_EventReport();

            try
            {
                errcode = objReserveEventReport.Execute(m_objSoapInnerBase, ref Status , strHost , lPort);
                errcode = (int)ConvInnerErr2APPErr(errcode);

                bool blret = DetectReturnBlCode(errcode);
                if (blret)
                    return Return_OK;
                else
                    return Return_NG;
            }
            catch (Exception e)
            {
                debuglog(e.StackTrace);
                debuglog(e.Message);
                debuglog(e.Source);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }

        }

        //----------------------------------------------------------------
        // <summary>
        // プリント/保存ジョブまたはキャプチャジョブを削除する。
        //----------------------------------------------------------------
        public bool Delete_Job(
                                eDeleteFactor DeleteFactor,
                                cComDeleteFlg DeleteFlg,
                                ref int errcode
                                )
        {
            SoapInterface.Delete_Job objDeleteJob = new SoapInterface.Delete_Job();

            try
            {
                // Both DeleteFactor and DeleteFlg are passed by ref, but any change made by the
                // command is not returned, since the parameters are not ref here.
                errcode = objDeleteJob.Execute(m_objSoapInnerBase, ref DeleteFactor, ref DeleteFlg);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                return DetectReturnBlCode(errcode);
            }
            catch (Exception e)
            {
                debuglog(e.StackTrace);
                debuglog(e.Message);
                debuglog(e.Source);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return DetectReturnBlCode(errcode);
            }

        }

        //----------------------------------------------------------------
        // <summary>
        // 認証サーバ設定の情報を取得する
        //----------------------------------------------------------------
        public int Get_MiddleServer_Setting(
                                            cGetMiddleServerSettingIPData InputData,
                                            ref cGetMiddleServerSettingOPData OutputData,
                                            ref int errcode
                                            )
        {
            // Queries authentication server settings selected by InputData.
            SoapInterface.Get_MiddleServer_Setting objGetMiddleServerSetting = new SoapInterface.Get_MiddleServer_Setting();

            try
            {
                errcode = objGetMiddleServerSetting.Execute(m_objSoapInnerBase, InputData, ref OutputData);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                bool blret = DetectReturnBlCode(errcode);
                if (blret)
                    return Return_OK;
                else
                    return Return_NG;
            }
            catch (Exception e)
            {
                debuglog(e.StackTrace);
                debuglog(e.Message);
                debuglog(e.Source);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // ジョブ情報一覧を取得する
        //----------------------------------------------------------------
        public int Get_Job_List(
                                    cGetJobListIPData InputData,
                                    ref cGetJobListOPData OutputData,
                                    ref int errcode
                                    )
        {
            // Reads the job list for the filter in InputData.
            SoapInterface.Get_Job_List objGetJob_List = new SoapInterface.Get_Job_List();
            try
            {
                errcode = objGetJob_List.Execute(m_objSoapInnerBase, InputData, ref OutputData);
                // Both NextFlg fields are forced true before the result is checked, so they are
                // true even when the request failed.
                OutputData.JobList.NextFlg = true;  //機器へのリクエストに対して機器からは返ってこないが、それを隠ぺい
                OutputData.JobParaInf.NextFlg = true;   //機器へのリクエストに対して機器からは返ってこないが、それを隠ぺい
                errcode = (int)ConvInnerErr2APPErr(errcode);
                bool blret = DetectReturnBlCode(errcode);
                if (blret)
                    return Return_OK;
                else
                    return Return_NG;
            }
            catch (Exception e)
            {
                debuglog(e.StackTrace);
                debuglog(e.Message);
                debuglog(e.Source);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }
        }


        //----------------------------------------------------------------
        // <summary>
        // ジョブ履歴情報一覧を取得する。
        //----------------------------------------------------------------
        public int Get_Job_historyList(
                                        cGetJobhistoryListIPData InputData,
                                        ref cGetJobhistoryListOPData OutputData,
                                        ref int errcode
                                        )
        {

            // Reads the job history list for the filter in InputData.
            SoapInterface.Get_Job_historyList objGetJob_historyList = new SoapInterface.Get_Job_historyList();

            try
            {
                errcode = objGetJob_historyList.Execute(m_objSoapInnerBase, InputData, ref OutputData);
                // As with Get_Job_List, both NextFlg fields are set true regardless of the result.
                OutputData.JobhistoryList.NextFlg = true;   //機器へのリクエストに対して機器からは返ってこないが、それを隠ぺい
                OutputData.JobhistoryParaInf.NextFlg = true;    //機器へのリクエストに対して機器からは返ってこないが、それを隠ぺい
                errcode = (int)ConvInnerErr2APPErr(errcode);
                bool blret = DetectReturnBlCode(errcode);
                if (blret)
                    return Return_OK;
                else
                    return Return_NG;
            }
            catch (Exception e)
            {
                debuglog(e.StackTrace);
                debuglog(e.Message);
                debuglog(e.Source);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // 指定されたジョブ情報を取得する
        //----------------------------------------------------------------
        public int Get_Job_Status(
                                    cGetJobStatusIPData InputData,
                                    ref cGetJobStatusOPData OutputData,
                                    ref int errcode
                                    )
        {
            // Reads one job's status selected by InputData.
            SoapInterface.Get_Job_Status objGetJob_Status = new SoapInterface.Get_Job_Status();
            try
            {
                errcode = objGetJob_Status.Execute(m_objSoapInnerBase, InputData, ref OutputData);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                bool blret = DetectReturnBlCode(errcode);
                if (blret)
                    return Return_OK;
                else
                    return Return_NG;
            }
            catch (Exception e)
            {
                debuglog(e.StackTrace);
                debuglog(e.Message);
                debuglog(e.Source);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // 認証方式に関する情報取得する
        //----------------------------------------------------------------
        public int Get_AuthCapability(
                                        ref cGetAuthCapabilityOPData OutputData,
                                        ref int errcode
                                      )
        {
            // Reads the authentication capabilities through the shared session.
            SoapInterface.Get_AuthCapability objGetAuthCapability = new SoapInterface.Get_AuthCapability();
            try
            {

                errcode = objGetAuthCapability.Execute(m_objSoapInnerBase, ref OutputData);
                errcode = (int)ConvInnerErr2APPErr(errcode);
                bool blret = DetectReturnBlCode(errcode);
                if (blret)
                    return Return_OK;
                else
                    return Return_NG;
            }
            catch (Exception e)
            {
                debuglog(e.StackTrace);
                debuglog(e.Message);
                debuglog(e.Source);
                errcode = (int)eComErrorCode.ERR_UNEXP;
                return Return_NG;
            }
        }

        #endregion

        #region "便利処理"
        /// <summary>
        /// Used by the bool-returning operations and the OK-or-NG getters. ERR_COM_RSP_FORMAT
        /// counts as failure here.
        /// </summary>
        protected bool DetectReturnBlCode(int errcode)
        {
            if (errcode == (int)eComErrorCode.OK)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Three outcomes: ERR_COM_RSP_FORMAT gives Return_OKPARA and rewrites errcode to OK; any
        /// other non-OK code gives Return_NG with errcode unchanged; OK gives Return_OK.
        /// </summary>
        protected int DetectReturnIntCode(ref int errcode)
        {
            if (errcode == (int)eComErrorCode.ERR_COM_RSP_FORMAT)
            {
                // The caller sees errcode OK alongside Return_OKPARA, so the response-format
                // condition is signaled only by the return value.
                errcode = (int)eComErrorCode.OK;
                return Return_OKPARA;
            }
            else if (errcode != (int)eComErrorCode.OK)
            {
                return Return_NG;
            }
            else
            {
                return Return_OK;
            }
        }

        //----------------------------------------------------------------
        // <summary>
        // 内部の戻り値をアプリ向けのエラーコードへ変換する
        //----------------------------------------------------------------
        protected eComErrorCode ConvInnerErr2APPErr(int innerEerr)
        {
            // Maps each inner eReturnCode to the application code. Named cases use enum members.
            // The literal cases cast a fixed number straight to eComErrorCode. Any code not listed
            // falls through to ERR_UNEXP.
            switch (innerEerr)
            {
                case (int)eReturnCode.eReturnCode_OK:
                    return eComErrorCode.OK;
                    
                case (int)eReturnCode.eReturnCode_ER_VERSION_DIFFERENCE:
                    return eComErrorCode.ERR_VERSION;
                    
                case (int)eReturnCode.eReturnCode_ER_NO_SUPPORT_OPERATION:
                    return eComErrorCode.ERR_NO_SUPPORT_OPERATION;
                    
                case (int)eReturnCode.eReturnCode_ER_INVAILD_OPERATION:
                    return eComErrorCode.ERR_INVAILD_OPERATION;
                    
                case (int)eReturnCode.eReturnCode_ER_NONEXISTENT:
                    return eComErrorCode.ERR_NONEXISTENT;
                    
                case (int)eReturnCode.eReturnCode_ER_NOT_REGSTER:
                    return eComErrorCode.ERR_NOTREGIST;
                    
                case (int)eReturnCode.eReturnCode_ER_SOAP_UNEXPECTED:
                    return eComErrorCode.ERR_UNEXP;
                    
                case (int)eReturnCode.eReturnCode_ER_TIMEOUT:
                    return eComErrorCode.ERR_TIMEOUT;
                    
                case (int)eReturnCode.eReturnCode_ER_DECODE:
                    return eComErrorCode.ERR_DECODE;

                case (int)eReturnCode.eReturnCode_ER_SERVER_COMMUNICATION:
                    return eComErrorCode.ERR_IO_2;

                // Literal inner codes map one-to-one onto fixed application numbers by direct
                // cast; changing either side must keep this pairing.
                case -11:
                    return (eComErrorCode)39;

                case -12:
                    return (eComErrorCode)40;

                case (int)eReturnCode.eReturnCode_ER_PARAMETER:
                    return eComErrorCode.ERR_PARA;

                case -14:
                    return (eComErrorCode)11;

                case (int)eReturnCode.eReturnCode_ER_RSP_FORMAT:
                    return eComErrorCode.ERR_COM_RSP_FORMAT;

                case -16:
                    return (eComErrorCode)14;

                case -17:
                    return (eComErrorCode)15;

                case -18:
                    return (eComErrorCode)28;

                case -19:
                    return (eComErrorCode)29;

                case -20:
                    return (eComErrorCode)7;

                case -24:
                    return (eComErrorCode)27;

                case -21:
                    return (eComErrorCode)26;

                case -22:
                    return (eComErrorCode)25;

                case -23:
                    return (eComErrorCode)44;

                case -25:
                    return (eComErrorCode)45;

                case -26:
                    return (eComErrorCode)46;

                case -27:
                    return (eComErrorCode)47;

                case -28:
                    return (eComErrorCode)48;

                case -29:
                    return (eComErrorCode)49;

                case -30:
                    return (eComErrorCode)50;

                case -31:
                    return (eComErrorCode)51;

                case -32:
                    return (eComErrorCode)53;
            }
            // Unlisted inner codes, for example a positive value, all become ERR_UNEXP.
            return eComErrorCode.ERR_UNEXP;
        }

        /// <summary>
        /// Writes through Debug.Print, which emits output only in builds with DEBUG defined and
        /// only to attached listeners.
        /// </summary>
        private void debuglog(string sMessage)
        {
            System.Diagnostics.Debug.Print(sMessage);
        }

        //----------------------------------------------------------------
        // <summary>
        // DevPanel_GetAppScreenの中のAppAddrScrn生成用
        //----------------------------------------------------------------
        private void DevPanel_GetAppScreen_GenerateAppAddrScrn(ref cAppInfo ai)
        {
            // 初期化
            if (null == ai.AppAddrRoot.AppAddrScrn)
                return;
            // サイズチェック
            if (ai.AppAddrRoot.AppAddrScrn.Length <= 0)
                return;
            // コピー
            ai.AppAddrScrn = ai.AppAddrRoot.AppAddrScrn[0];
        }

        //----------------------------------------------------------------
        // <summary>
        // わざわざ変換
        // OUT:True/成功
        //     False/失敗
        //----------------------------------------------------------------
        private bool ChangeValue_APP2Proxy(
                                            Object proxyEnum,
                                            long AppData,
                                            ref object objVal
                                            )
        {
            // プロキシのenumの要素をすべて取得
            Array enumArray = System.Enum.GetValues(proxyEnum.GetType());

            //まずは、正数化
            ulong abs_work = (ulong)AppData;
            // Starts from the raw value so that 0, which never sets the top bit in the loop below,
            // stays 0.
            long value = AppData;
            //正数化
            for (int j = 0; j < 64; j++)
            {
                // The loop shifts left until the highest set bit reaches bit 63, then shifts that
                // single bit back right by the number of shifts taken, keeping only the highest
                // set bit. For example, 6 (binary 110) needs 61 shifts, so j is 61 and value
                // becomes 4.
                if ((9223372036854775808) == (abs_work & 9223372036854775808))
                {
                    // A negative input already has bit 63 set at j 0, so value becomes
                    // long.MinValue.
                    abs_work = (abs_work & 9223372036854775808) >> j;
                    value = (long)(abs_work);

                    break;
                }
                else
                {
                    // Each pass moves the next lower bit into position 63; after 64 passes with no
                    // set bit, the loop ends.
                    abs_work <<= 1;
                }
            }

            // 探索と比較
            for (int i = 0; i < enumArray.Length; i++)
            {
                // 値を取得
                long workValue = Convert.ToInt32(enumArray.GetValue(i));
                // 探索
                if (workValue == value)
                {
                    // 出力
                    objVal = enumArray.GetValue(i);
                    // Returns the first enum member, in GetValues order, whose Int32 conversion
                    // equals the reduced value.
                    return true;
                }
            }
          
            // No member matched; the caller turns this into ERR_PARA.
            return false;
        }

        //----------------------------------------------------------------
        // <summary>
        // File情報のStringテーブル化処理
        //----------------------------------------------------------------
        private String GetAppDocSettingTBL(Object inObjInner)
        {
            // Builds the document-setting table name from the fixed prefix plus five
            // three-character tokens, in the order fax format, fax resolution, scan format, scan
            // resolution, color. Each is "_XX" when its proxy field is None.
            String workStr;
            //頭出し
            workStr = "DevPanel_SetAppScreen_SetApplicationDocumentSetting";

            //分岐
            if (eEnumFaxFileFormatDefault.eEnumFaxFileFormatDefault_None
                == ((cDevPanelSetAppScreenIPDataForProxy)inObjInner).AppInfoInner.AppInfoProxy.FaxSetup.FileFormEnum)
            {
                // Example: fax format None with all others set gives
                // "DevPanel_SetAppScreen_SetApplicationDocumentSetting_XX_FR_SF_SR_SC".
                workStr = workStr + "_XX";
            }
            else
            {
                workStr = workStr + "_FF";
            }

            if (eEnumFaxDefault.eEnumFaxDefault_None
                == ((cDevPanelSetAppScreenIPDataForProxy)inObjInner).AppInfoInner.AppInfoProxy.FaxSetup.ResolutionFaxEnum)
            {
                workStr = workStr + "_XX";
            }
            else
            {
                workStr = workStr + "_FR";
            }

            if (eEnumFileFormatDefault.eEnumFileFormatDefault_None
                == ((cDevPanelSetAppScreenIPDataForProxy)inObjInner).AppInfoInner.AppInfoProxy.ScanSetup.FileFormEnum)
            {
                workStr = workStr + "_XX";
            }
            else
            {
                workStr = workStr + "_SF";
            }

            if (eEnumDefault.eEnumDefault_None
                == ((cDevPanelSetAppScreenIPDataForProxy)inObjInner).AppInfoInner.AppInfoProxy.ScanSetup.ResolutionScanEnum)
            {
                workStr = workStr + "_XX";
            }
            else
            {
                workStr = workStr + "_SR";
            }

            if (eEnumColorModeDefault.eEnumColorModeDefault_None
                == ((cDevPanelSetAppScreenIPDataForProxy)inObjInner).AppInfoInner.AppInfoProxy.ScanSetup.ColorEnum)
            {
                workStr = workStr + "_XX";
            }
            else
            {
                workStr = workStr + "_SC";
            }

            // The result always has the prefix length plus 15 characters, which
            // DevPanelParamChecker requires.
            return workStr;
        }


        #endregion
#region Validation
        //----------------------------------------------------------------
        // <summary>
        // 各レスポンスチェック
        //----------------------------------------------------------------
        protected  int DevPanelParamChecker(
                                                string cmd,
                                                object[] objIn,
                                                object[] objOut
                                             )
        {
            // The prefix must equal the one GetAppDocSettingTBL writes; a mismatch makes every
            // table name rejected as unsupported.
            const string DOCUMENT_SETTING_TBL = "DevPanel_SetAppScreen_SetApplicationDocumentSetting";

            // The application-name check takes this exact string; every other cmd is treated as a
            // document-setting table name.
            if ("DevPanel_SetAppScreen_SetApplication" == cmd)
            {
                // アプリ名は必須
                if (String.IsNullOrEmpty(((cDevPanelSetAppScreenIPDataForProxy)objIn[0]).AppInfoInner.AppInfo.AppInfoMini.Name))
                {
                    // A null or empty name is rejected; nothing else in the proxy is examined for
                    // this command.
                    return (int)eReturnCode.eReturnCode_ER_PARAMETER;
                }
                return (int)eReturnCode.eReturnCode_OK;
            }

            // テーブル名: DOCUMENT_SETTING_TBL + _FF _FR _SF _SR _SC (未指定の項目は_XX)
            string[] tokens = { "_FF", "_FR", "_SF", "_SR", "_SC" };
            // Rejects names with a different prefix or any length other than prefix plus five
            // tokens of three characters.
            if (!cmd.StartsWith(DOCUMENT_SETTING_TBL)
                || cmd.Length != DOCUMENT_SETTING_TBL.Length + 3 * tokens.Length)
            {
                return (int)eReturnCode.eReturnCode_ER_NO_SUPPORT_OPERATION;
            }
            // Reads the enum fields of the proxy passed in; in DevPanel_SetAppScreen this is the
            // copy whose None fields were rewritten to -1.
            cAppInfoProxy proxy = ((cDevPanelSetAppScreenIPDataForProxy)objIn[0]).AppInfoInner.AppInfoProxy;
            object[] values = { proxy.FaxSetup.FileFormEnum, proxy.FaxSetup.ResolutionFaxEnum,
                                proxy.ScanSetup.FileFormEnum, proxy.ScanSetup.ResolutionScanEnum, proxy.ScanSetup.ColorEnum };
            for (int i = 0; i < tokens.Length; i++)
            {
                // Token i sits at offset prefix length plus 3 times i; for i 2 that is the "_SF"
                // slot.
                string token = cmd.Substring(DOCUMENT_SETTING_TBL.Length + 3 * i, 3);
                long value = Convert.ToInt64(values[i]);
                if ("_XX" == token)
                {
                    // 未指定は-1
                    if (-1 != value)
                    {
                        // An "_XX" position requires exactly -1; a None value that was not
                        // rewritten fails here.
                        return (int)eReturnCode.eReturnCode_ER_PARAMETER;
                    }
                }
                else if (tokens[i] == token)
                {
                    // 指定はNone以外の定義値
                    if (0 == value || !Enum.IsDefined(values[i].GetType(), values[i]))
                    {
                        // A present token requires a non-zero value that is a defined member of
                        // that field's enum type.
                        return (int)eReturnCode.eReturnCode_ER_PARAMETER;
                    }
                }
                else
                {
                    // Any token other than "_XX" or the one expected at this position, such as
                    // "_SF" in the first slot, is reported as an unsupported operation.
                    return (int)eReturnCode.eReturnCode_ER_NO_SUPPORT_OPERATION;
                }
            }
            // All five positions passed.
            return (int)eReturnCode.eReturnCode_OK;
        }

        //check_SetupScreen_ExtensionSetting
        protected int DevPanel_SetupScreen_ExtensionSetting_ParamChecker(
                                                        string cmd,
                                                        object[] objIn,
                                                        object[] objOut
                                                       )
        {
            // Only the fixed extension-setting table name is accepted; any other name is
            // unsupported.
            if ("SetApplicationExtensionSettingParameterCheckTBL" != cmd)
            {
                return (int)eReturnCode.eReturnCode_ER_NO_SUPPORT_OPERATION;
            }

            // 項目数・選択肢数と配列の要素数の一致
            cSetupScrn scrn = ((cDevPanelSetAppScreenIPData)objIn[0]).AppInfo.SetupScrn;
            // A null item array counts as zero items, so ItemNum 0 with no array passes.
            cSetupItem[] items = scrn.SetUpItem ?? new cSetupItem[0];
            // The declared count must equal the rebuilt array length; for example, ItemNum 3 with
            // a 2-element array is rejected.
            if (scrn.ItemNum != items.Length)
            {
                return (int)eReturnCode.eReturnCode_ER_PARAMETER;
            }
            foreach (cSetupItem item in items)
            {
                // Each item's SelectionNum must match its selection array length, with null again
                // counted as zero.
                if (item.SelectInfo.SelectionNum != (item.SelectInfo.Selection ?? new cSelection[0]).Length)
                {
                    return (int)eReturnCode.eReturnCode_ER_PARAMETER;
                }
            }
            // Counts are consistent at both levels; the contents of items and selections are not
            // checked here.
            return (int)eReturnCode.eReturnCode_OK;
        }


        #endregion

    }
}
