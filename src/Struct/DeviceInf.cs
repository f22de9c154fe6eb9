/*
 * Value structs that carry device information out of the SDK, plus a few input structs naming the
 * single font, macro or middle server to look up. Results wrap either plain fields or a nested
 * struct, and the font, macro and middle-server results repeat the number from their input beside
 * the entry found. Because these are structs, assigning one copies its fields, and a default
 * instance has null strings, false flags and zero numbers.
 */
using System;

namespace DRADEVIO.OpenApiSDKv3.Outer.Struct
{
    //----------------------------------------------------------------
    // <summary>機器情報取得の構造体</summary>
    //----------------------------------------------------------------
    public struct cDeviceGeneral
    {
        public string ProductName;
        public string SerialNumber;
        public string Location;
    }

    /// <summary>
    /// Wraps cDeviceGeneral rather than holding its fields, so callers reach them as
    /// DeviceGeneral.ProductName and so on.
    /// </summary>
    public struct cGetDeviceGeneralOPData
    {
        public cDeviceGeneral DeviceGeneral;
    }

    public struct cGetInterfaceSettingOPData
    {
        public bool IPv4Enable;
        public bool IPv6Enable;
        public bool HttpsEnable;
    }

    public struct cGetNetworkSettingOPData
    {
        public string IPAddress;
        public string SubnetMask;
        public string DefaultGateway;
        public string HostName;
    }

    public struct cGetControllerInfOPData
    {
        public string ControllerName;
        public string FirmwareVersion;
    }

    public struct cGetLoadingOptionOPData
    {
        public bool Finisher;
        public bool Fax;
        public int PaperTrayNum;
    }

    public struct cSupportFunction
    {
        public bool Print;
        public bool Copy;
        public bool Scan;
        public bool Fax;
    }

    public struct cGetSupportFunctionOPData
    {
        public cSupportFunction SupportFunction;
        /// <summary>
        /// Same type as SupportFunction, so the same four flags appear twice and the two can be
        /// compared field by field.
        /// </summary>
        public cSupportFunction SupportParaInf;
    }

    public struct cGetDevSSLCertificateOPData
    {
        public string Certificate;
        public string PublicKey;
    }

    public struct cGetSystemConnection
    {
        public string ServerName;
        public int PortNo;
        public bool Enable;
    }

    public struct cGetDeviceStatusOPData
    {
        public int PrintStatus;
        public string Message;
    }

    public struct cGetAuthCapabilityOPData
    {
        public bool UserAuth;
        public bool TrackAuth;
        public bool ServerAuth;
    }

    public struct cGetFileInfFontIPData
    {
        public int FontNo;
    }

    public struct cGetFileInfFontOPData
    {
        /// <summary>
        /// FontNo is repeated from cGetFileInfFontIPData, so a result can be matched to the number
        /// asked for; Registered is kept apart from FontName.
        /// </summary>
        public int FontNo;
        public string FontName;
        public bool Registered;
    }

    public struct cGetFileInfMacroIPData
    {
        public int MacroNo;
    }

    public struct cGetFileInfMacroOPData
    {
        public int MacroNo;
        public string MacroName;
        public bool Registered;
    }

    public struct cGetMiddleServerSettingIPData
    {
        public int ServerNo;
    }

    public struct cGetMiddleServerSettingOPData
    {
        public int ServerNo;
        public string ServerName;
        public int PortNo;
    }
}
