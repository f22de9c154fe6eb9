/*
 * Defines one nested class per device request. Each Execute passes its own runtime class name to
 * SoapInnerBase.Call as the SOAP operation, so renaming a class changes the request sent. Most
 * classes are empty subclasses of three generic shapes: no input and no output, output only, and
 * input plus output. Classes with unusual payloads build extra XElements themselves. Connect must
 * run first, since it creates the SoapInnerBase session that every other Execute receives.
 */
using System;
using System.Xml.Linq;
using DRADEVIO.OpenApiSDKv3.Outer.Struct;
using OapVersion = DRADEVIO.OpenAPISDK.BaseLayer.DataModels.Version;

namespace DRADEVIO.OpenApiSDKv3.Inner
{
    //----------------------------------------------------------------
    // <summary>
    // 機器の操作ごとのSOAP要求。要求名はクラス名。
    // </summary>
    //----------------------------------------------------------------
    public static class SoapInterface
    {
        // 入力なし・出力なしの要求
        public class SoapOperation
        {
            public int Execute(SoapInnerBase objBase)
            {
                // GetType() returns the derived class, so Logout sends Logout rather than
                // SoapOperation.
                return objBase.Call(GetType().Name);
            }
        }

        // 入力なし・出力ありの要求
        public class SoapRead<TOut>
        {
            public int Execute(SoapInnerBase objBase, ref TOut OutputData)
            {
                // The response child must carry the name of TOut, for example
                // cGetDeviceGeneralOPData for Get_Device_General.
                return objBase.Call(GetType().Name, ref OutputData);
            }
        }

        // 入力あり・出力ありの要求
        public class SoapQuery<TIn, TOut>
        {
            public int Execute(SoapInnerBase objBase, TIn InputData, ref TOut OutputData)
            {
                // InputData is serialized as an element named after TIn, for example cLoginInf
                // inside the Login request.
                return objBase.Call(GetType().Name, ref OutputData, InputData);
            }
        }

        // アプリ画面の取得(応答はAppInnerInfoへ)
        public class SoapGetApplication
        {
            public int Execute(SoapInnerBase objBase, ref cDevPanelGetAppScreenIPData InputData, ref cDevPanelGetAppScreenOPDataForProxy OutputData)
            {
                // Decodes into the AppInnerInfo field of the class instance, so T is cAppInfoInner
                // and the reply child must bear that name. The three subclasses below differ only
                // in the operation name they send.
                return objBase.Call(GetType().Name, ref OutputData.AppInnerInfo, InputData);
            }
        }

        public class Connect
        {
            public int Execute(ref SoapInnerBase objBase, cConnectionInf ConnectData, ref cConnectOPData OutputData, bool bUseSimWin)
            {
                // シミュレータはこの機器(localhost)で動作する
                objBase = new SoapInnerBase();
                objBase.m_EndPoint = new UriBuilder("http", bUseSimWin ? "localhost" : ConnectData.HostName, ConnectData.PortNo).Uri;
                objBase.m_TimeOut = ConnectData.TimeOut;
                // Connect sends no arguments, and the reply child must be named cConnectOPData.
                int ret = objBase.Call(GetType().Name, ref OutputData);
                if ((int)eReturnCode.eReturnCode_OK == ret)
                {
                    // The version is recorded only on OK; a failed Connect still leaves the new
                    // session in objBase.
                    objBase.m_OapVersion = new OapVersion { Major = OutputData.Version.Major, Minor = OutputData.Version.Minor };
                }
                return ret;
            }
        }

        public class Login : SoapQuery<cLoginInf, cLoginOPData> { }
        public class Logout : SoapOperation { }
        public class Enter_DeviceLock : SoapOperation { }
        public class Exit_DeviceLock : SoapOperation { }
        public class Get_Device_General : SoapRead<cGetDeviceGeneralOPData> { }
        public class Get_Interface_Setting : SoapRead<cGetInterfaceSettingOPData> { }
        public class Get_Network_Setting : SoapRead<cGetNetworkSettingOPData> { }
        public class Get_ControllerInf : SoapRead<cGetControllerInfOPData> { }
        public class Get_LoadingOption : SoapRead<cGetLoadingOptionOPData> { }
        public class Get_SupportFunction : SoapRead<cGetSupportFunctionOPData> { }
        public class Get_DevSSLCertificate : SoapRead<cGetDevSSLCertificateOPData> { }
        public class Get_SystemConnection : SoapRead<cGetSystemConnection> { }
        public class Get_DeviceStatus : SoapRead<cGetDeviceStatusOPData> { }
        public class Get_AuthCapability : SoapRead<cGetAuthCapabilityOPData> { }
        public class Get_FileInf_Font : SoapQuery<cGetFileInfFontIPData, cGetFileInfFontOPData> { }
        public class Get_FileInf_Macro : SoapQuery<cGetFileInfMacroIPData, cGetFileInfMacroOPData> { }
        public class Get_MiddleServer_Setting : SoapQuery<cGetMiddleServerSettingIPData, cGetMiddleServerSettingOPData> { }
        public class Regist_Abbr : SoapQuery<cRegistAbbrIPData, cRegistAbbrOPData> { }

        //----------------------------------------------------------------
        // 操作パネル
        //----------------------------------------------------------------
        public class DevPanel_SetDeviceSetting : SoapQuery<cDevPanelDeviceSettingIPData, cDevPanelDeviceSettingOPData> { }
        public class DevPanel_GetDeviceSetting : SoapRead<cDevPanelDeviceSettingOPData> { }
        public class DevPanel_GetAppScreen_GetApplicationDetails : SoapGetApplication { }
        public class DevPanel_GetAppScreen_GetApplicationDocumentSetting : SoapGetApplication { }
        public class DevPanel_GetAppScreen_GetApplicationExtensionSetting : SoapGetApplication { }

        public class DevPanel_GetAppScreenList
        {
            /// <summary>
            /// InputData is passed by ref but only read; Call receives a boxed copy.
            /// </summary>
            public int Execute(SoapInnerBase objBase, ref cDevPanelGetAppScreenListIPData InputData, ref cDevPanelGetAppScreenListOPData OutputData)
            {
                return objBase.Call(GetType().Name, ref OutputData, InputData);
            }
        }

        public class DevPanel_DeleteAppScreen
        {
            public int Execute(SoapInnerBase objBase, cDevPanelDeleteAppScreenIPData InputData)
            {
                // Uses the no-output overload, so the reply is held to the same rule as every
                // request without output.
                return objBase.Call(GetType().Name, InputData);
            }
        }

        public class DevPanel_SetAppScreen
        {
            public int Execute(SoapInnerBase objBase, ref cDevPanelSetAppScreenIPDataForProxy InputData, ref cDevPanelSetAppScreenOPData OutputData)
            {
                // Only the public cAppInfo is serialized, and the proxy's fax and scan enums are
                // not sent. The bool FirstScreenFlag is written as true or false.
                return objBase.Call(GetType().Name, ref OutputData, InputData.AppInfoInner.AppInfo,
                                    new XElement("FirstScreenFlag", InputData.AppInfoInner.AppInfoProxy.FirstScreenFlag),
                                    new XElement("CreateCondition", InputData.CreateCondition));
            }
        }

        public class DevPanel_SetAppScreen_DocumentSetting
        {
            // strTBLのトークンが_XXでない項目のみ送信する
            public int Execute(SoapInnerBase objBase, string strTBL, ref cDevPanelSetAppScreenIPDataForProxy InputData, ref cDevPanelSetAppScreenOPData OutputData)
            {
                // Each setting is added only when strTBL contains its token as a substring. For
                // example, _FF_SC sends the fax FileFormEnum and the scan ColorEnum, with enum
                // values written by member name.
                cAppInfoProxy proxy = InputData.AppInfoInner.AppInfoProxy;
                XElement fax = new XElement("FaxSetup");
                XElement scan = new XElement("ScanSetup");
                if (strTBL.Contains("_FF")) fax.Add(new XElement("FileFormEnum", proxy.FaxSetup.FileFormEnum));
                if (strTBL.Contains("_FR")) fax.Add(new XElement("ResolutionFaxEnum", proxy.FaxSetup.ResolutionFaxEnum));
                if (strTBL.Contains("_SF")) scan.Add(new XElement("FileFormEnum", proxy.ScanSetup.FileFormEnum));
                if (strTBL.Contains("_SR")) scan.Add(new XElement("ResolutionScanEnum", proxy.ScanSetup.ResolutionScanEnum));
                if (strTBL.Contains("_SC")) scan.Add(new XElement("ColorEnum", proxy.ScanSetup.ColorEnum));
                // Index is read from OutputData, so the caller must fill it before the call.
                // FaxSetup and ScanSetup are sent even when empty.
                return objBase.Call(GetType().Name, new XElement("Index", OutputData.Index), fax, scan);
            }
        }

        public class DevPanel_SetAppScreen_ExtensionSetting
        {
            public int Execute(SoapInnerBase objBase, ref cDevPanelSetAppScreenIPData InputData, ref cDevPanelSetAppScreenOPData OutputData)
            {
                // As in the document-setting request, Index comes from OutputData; SetupScrn is
                // serialized as an element named cSetupScrn.
                return objBase.Call(GetType().Name, new XElement("Index", OutputData.Index), InputData.AppInfo.SetupScrn);
            }
        }

        //----------------------------------------------------------------
        // ジョブ・レポート
        //----------------------------------------------------------------
        public class Set_JobID_Report_SetJobIdNotification
        {
            public int Execute(SoapInnerBase objBase, bool OverWrite, string strHost, long lPortNo)
            {
                // OverWrite is written as true or false and the port as a decimal number.
                return objBase.Call(GetType().Name, new XElement("OverWrite", OverWrite), new XElement("Host", strHost), new XElement("PortNo", lPortNo));
            }
        }

        public class Set_JobID_Report_CancelJobIdNotification : SoapOperation { }

        public class Reserve_EventReport
        {
            public int Execute(SoapInnerBase objBase, ref cTargetStatus Status, string strHost, long lPort)
            {
                // Status is serialized as a cTargetStatus element ahead of Host and PortNo.
                return objBase.Call(GetType().Name, Status, new XElement("Host", strHost), new XElement("PortNo", lPort));
            }
        }

        public class Delete_Job
        {
            public int Execute(SoapInnerBase objBase, ref eDeleteFactor DeleteFactor, ref cComDeleteFlg DeleteFlg)
            {
                // DeleteFactor is written by its enum member name.
                return objBase.Call(GetType().Name, new XElement("DeleteFactor", DeleteFactor), DeleteFlg);
            }
        }

        public class Get_Job_List : SoapQuery<cGetJobListIPData, cGetJobListOPData> { }
        public class Get_Job_historyList : SoapQuery<cGetJobhistoryListIPData, cGetJobhistoryListOPData> { }
        public class Get_Job_Status : SoapQuery<cGetJobStatusIPData, cGetJobStatusOPData> { }
    }
}
