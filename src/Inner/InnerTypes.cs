/*
 * Holds the SOAP layer's internal types: the numeric results SoapInnerBase.Call returns, and
 * enum-typed proxies of the fax and scan settings. The proxies travel next to the public cAppInfo
 * in app-screen requests. cAppInfoInner pairs the public structure with its proxy, and the
 * ForProxy classes wrap that pair for the set and get app-screen calls.
 */
using System;
using DRADEVIO.OpenApiSDKv3.Outer.Struct;

namespace DRADEVIO.OpenApiSDKv3.Inner
{
    //----------------------------------------------------------------
    // <summary>内部戻り値</summary>
    //----------------------------------------------------------------
    public enum eReturnCode
    {
        /// <summary>
        /// OK is 1 and every failure is negative. SoapInnerBase.Call turns a SOAP faultstring into
        /// one of these by prefixing eReturnCode_, so a faultstring of ER_NONEXISTENT yields -4.
        /// </summary>
        eReturnCode_OK = 1,
        eReturnCode_ER_VERSION_DIFFERENCE = -1,
        eReturnCode_ER_NO_SUPPORT_OPERATION = -2,
        eReturnCode_ER_INVAILD_OPERATION = -3,
        eReturnCode_ER_NONEXISTENT = -4,
        eReturnCode_ER_NOT_REGSTER = -5,
        eReturnCode_ER_SOAP_UNEXPECTED = -6,
        eReturnCode_ER_TIMEOUT = -7,
        eReturnCode_ER_DECODE = -8,
        eReturnCode_ER_SERVER_COMMUNICATION = -9,
        eReturnCode_ER_PARAMETER = -13,
        eReturnCode_ER_RSP_FORMAT = -15
    }

    //----------------------------------------------------------------
    // <summary>プロキシの列挙(ビット値)</summary>
    //----------------------------------------------------------------
    public enum eEnumFaxFileFormatDefault { eEnumFaxFileFormatDefault_None, eEnumFaxFileFormatDefault_TIFF = 1, eEnumFaxFileFormatDefault_PDF = 2 }

    /// <summary>
    /// As in the other proxy enums, None is 0 and every other member is a distinct power of two,
    /// one bit per choice.
    /// </summary>
    public enum eEnumFaxDefault { eEnumFaxDefault_None, eEnumFaxDefault_Standard = 1, eEnumFaxDefault_Fine = 2, eEnumFaxDefault_SuperFine = 4 }

    public enum eEnumFileFormatDefault { eEnumFileFormatDefault_None, eEnumFileFormatDefault_TIFF = 1, eEnumFileFormatDefault_PDF = 2, eEnumFileFormatDefault_JPEG = 4 }

    public enum eEnumDefault { eEnumDefault_None, eEnumDefault_200dpi = 1, eEnumDefault_300dpi = 2, eEnumDefault_600dpi = 4 }

    public enum eEnumColorModeDefault { eEnumColorModeDefault_None, eEnumColorModeDefault_FullColor = 1, eEnumColorModeDefault_GrayScale = 2, eEnumColorModeDefault_Mono = 4 }

    /// <summary>
    /// Enum-typed counterpart of the long fields in cFaxSetup;
    /// DevPanel_SetAppScreen_DocumentSetting writes these by member name.
    /// </summary>
    public struct cFaxSetupProxy
    {
        public eEnumFaxFileFormatDefault FileFormEnum;
        public eEnumFaxDefault ResolutionFaxEnum;
    }

    public struct cScanSetupProxy
    {
        public eEnumFileFormatDefault FileFormEnum;
        public eEnumDefault ResolutionScanEnum;
        public eEnumColorModeDefault ColorEnum;
    }

    public struct cAppInfoProxy
    {
        public cFaxSetupProxy FaxSetup;
        public cScanSetupProxy ScanSetup;
        public bool FirstScreenFlag;
        public cAppInfoMini AppInfoMini;
    }

    public struct cAppInfoInner
    {
        public cAppInfo AppInfo;
        public cAppInfoProxy AppInfoProxy;
    }

    public class cDevPanelSetAppScreenIPDataForProxy
    {
        /// <summary>
        /// DevPanel_SetAppScreen sends this as a separate CreateCondition element after the
        /// serialized cAppInfo.
        /// </summary>
        public int CreateCondition;
        public cAppInfoInner AppInfoInner;
    }

    public class cDevPanelSetAppScreenOPDataForProxy
    {
        public cAppInfoInner AppInnerParaInfo;
    }

    public class cDevPanelGetAppScreenOPDataForProxy
    {
        /// <summary>
        /// SoapGetApplication decodes the reply straight into this field, so the reply element must
        /// be named cAppInfoInner.
        /// </summary>
        public cAppInfoInner AppInnerInfo;
    }
}
