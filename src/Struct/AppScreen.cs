/*
 * Defines the operation-panel structures: application screens described by cAppInfo, the lists and
 * indexes used to get, set and delete them, and the device settings for language and times. Input
 * structs are serialized as request elements, and output structs must match reply elements by type
 * name. The output structs often pair a value with a ParaInf copy of the same type. Array fields
 * travel with an explicit count and, in several cases, an IntPtr excluded from the XML.
 */
using System;
using System.Xml.Serialization;

namespace DRADEVIO.OpenApiSDKv3.Outer.Struct
{
    //----------------------------------------------------------------
    // <summary>操作パネル(アプリ画面・動作設定)の構造体</summary>
    //----------------------------------------------------------------
    public enum eAppInfoFirstScreen { eAppInfoFirstScreen_None = 0, eAppInfoFirstScreen_txApp = 1 }

    public struct cAppInfoMini
    {
        /// <summary>
        /// Index identifies an application screen; the get and delete requests send it alone.
        /// </summary>
        public int Index;
        public string Name;
    }

    public struct cAppCommOpenAPI
    {
        public cVersion Version;
    }

    public struct cFaxSetup
    {
        /// <summary>
        /// These settings are numeric here, while cFaxSetupProxy holds the same settings as
        /// bit-valued enums.
        /// </summary>
        public long FileForm;
        public long ResolutionFax;
    }

    public struct cScanSetup
    {
        public long FileForm;
        public long ResolutionScan;
        public long Color;
    }

    public struct cSelection
    {
        public string Name;
        public int Value;
    }

    public struct cSelectInfo
    {
        public cSelection[] Selection;
        [XmlIgnore] public IntPtr SelectionPtr;
        /// <summary>
        /// SelectionNum counts the Selection entries and is sent as given, not recomputed.
        /// </summary>
        public int SelectionNum;
    }

    public struct cSetupItem
    {
        public string Name;
        public cSelectInfo SelectInfo;
    }

    public struct cSetupScrn
    {
        public int InfoGetType;
        public cSetupItem[] SetUpItem;
        [XmlIgnore] public IntPtr SetUpItemPtr;
        public int ItemNum;
    }

    public struct cSetupRoot
    {
        public cSetupScrn[] SetupScrn;
        [XmlIgnore] public IntPtr SetupScrnPtr;
        public int ArraySize;
    }

    public struct cAppAddrScrn
    {
        public int CategoryNo;
        public string Name;
    }

    public struct cAppAddrRoot
    {
        public cAppAddrScrn[] AppAddrScrn;
        [XmlIgnore] public IntPtr AppAddrScrnPtr;
        public int CategoryNum;
    }

    /// <summary>
    /// DevPanel_SetAppScreen serializes the whole structure as a cAppInfo element, while
    /// DevPanel_SetAppScreen_ExtensionSetting sends only SetupScrn.
    /// </summary>
    public struct cAppInfo
    {
        public cAppInfoMini AppInfoMini;
        public eAppInfoFirstScreen FirstScreen;
        public cAppCommOpenAPI AppCommOpenAPI;
        public cFaxSetup FaxSetup;
        public cScanSetup ScanSetup;
        public cSetupScrn SetupScrn;
        public cSetupRoot SetupRoot;
        public cAppAddrRoot AppAddrRoot;
        public cAppAddrScrn AppAddrScrn;
    }

    public struct cAppList
    {
        public cAppInfoMini[] AppInfoMini;
        public int ArraySize;
    }

    public struct cDevPanelSetAppScreenIPData
    {
        public cAppInfo AppInfo;
        public int CreateCondition;
    }

    public struct cDevPanelSetAppScreenOPData
    {
        public cAppInfo AppParaInfo;
        /// <summary>
        /// The document-setting and extension-setting requests read this Index before the call, so
        /// it must already hold the target screen.
        /// </summary>
        public long Index;
    }

    public struct cDevPanelGetAppScreenIPData
    {
        public int Index;
    }

    public struct cDevPanelGetAppScreenOPData
    {
        public cAppInfo AppInfo;
        public cAppInfo AppInfoParaInf;
    }

    public struct cDevPanelDeleteAppScreenIPData
    {
        public int Index;
    }

    /// <summary>
    /// With no fields, this serializes to an empty cDevPanelGetAppScreenListIPData element.
    /// </summary>
    public struct cDevPanelGetAppScreenListIPData
    {
    }

    public struct cDevPanelGetAppScreenListOPData
    {
        public cAppList List;
        public cAppList ListParaInf;
    }

    public struct cDeviceSetting
    {
        public string Language;
        public int SleepTime;
        public int AutoResetTime;
    }

    public struct cDevPanelDeviceSettingIPData
    {
        public cDeviceSetting DeviceSetting;
    }

    public struct cDevPanelDeviceSettingOPData
    {
        public cDeviceSetting DeviceSetting;
        public cDeviceSetting DeviceSettingParaInf;
    }
}
