/*
 * Defines the connection, login and error structures of the public API. They cover where to
 * connect and how long to wait, the protocol version the device reports, the login credentials and
 * what login reports back, and the text of the last SOAP fault. The file also holds the public
 * error codes returned through errcode, and empty parameter structs for requests that take no
 * fields.
 */
using System;

namespace DRADEVIO.OpenApiSDKv3.Outer.Struct
{
    //----------------------------------------------------------------
    // <summary>接続・ログイン・エラー情報の構造体</summary>
    //----------------------------------------------------------------
    public enum eComErrorCode
    {
        /// <summary>
        /// These codes are positive with OK as 1, and their numbers differ from the internal
        /// eReturnCode values.
        /// </summary>
        OK = 1, ERR_UNEXP = 2, ERR_TIMEOUT = 3, ERR_IO_2 = 4, ERR_DECODE = 5, ERR_PARA = 6, ERR_VERSION = 8,
        ERR_NO_SUPPORT_OPERATION = 9, ERR_INVAILD_OPERATION = 10, ERR_NONEXISTENT = 12, ERR_NOTREGIST = 13, ERR_COM_RSP_FORMAT = 16
    }

    /// <summary>
    /// Implicit values are OK 0, Cancel 1 and TimeOut 2.
    /// </summary>
    public enum eComGUICloseCode { OK, Cancel, TimeOut }

    public struct cVersion
    {
        public int Major;
        public int Minor;
    }

    public struct cConnectionInf
    {
        public string HostName;
        public int PortNo;
        public int TimeOut;     // 秒
    }

    public struct cConnectOPData
    {
        public cVersion Version;
    }

    public struct cTrack
    {
        public string Name;
        public string Password;
    }

    public struct cUser
    {
        public string UserName;
        public string Password;
    }

    public struct cLoginAuthInf
    {
        /// <summary>
        /// The example enables only UserEnable and fills User, leaving Track at its default.
        /// </summary>
        public bool TrackEnable;
        public bool UserEnable;
        public cTrack Track;
        public cUser User;
    }

    public struct cLoginInf
    {
        public cLoginAuthInf LoginAuthInf;
    }

    public struct cLoginOPData
    {
        public bool SaveTrackPass;
        public bool SaveUserPass;
        public eComGUICloseCode TrackGUICloseCode;
        public eComGUICloseCode UserGUICloseCode;
        public cLoginAuthInf LoginAuthInf;
    }

    public struct cLastOpenAPIError
    {
        /// <summary>
        /// FaultRequest and ErrorDetails match the pair SoapInnerBase records on a SOAP fault;
        /// ErrorDescription has no counterpart there.
        /// </summary>
        public string FaultRequest;
        public string ErrorDetails;
        public string ErrorDescription;
    }

    public struct cEnterDeviceLockIPData
    {
    }

    // 非実装の処理のパラメータ
    public struct cDiscoveryDeviceInfIPData
    {
    }

    public struct cDevPanelDisconnectIPData
    {
    }

    public struct cDevPanelEditManuSetupScanIPData
    {
    }

    public struct cDevPanelEditManuSetupScanOPData
    {
    }
}
