/*
 * Declares a callback interface that COM clients reach through IDispatch under a fixed GUID; each
 * method takes a sender and a typed event-arguments object and returns an int.
 */
using System;
using System.Runtime.InteropServices;
using DRADEVIO.OpenApiSDKv3.Inner.Struct;
using DRADEVIO.OpenApiSDKv3.Outer.Struct;

namespace DRADEVIO.OpenApiSDKv3.Outer
{
    //  CMFP Native Call C++/COMインターフェースを受信するコールバックインタフェース
    [Guid("9BF809D9-DCEE-4b7c-A5B0-F97D96C0AFA2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INotifyEvents
    {
        /// <summary>
        /// Has the same signature as EVENT_CALLBACK; the two methods below match JOBID_CALLBACK and
        /// DISCOVERY_CALLBACK the same way.
        /// </summary>
        int EventCallback(object sender, cEventArgs_Event e);
        int JobIDCallback(object sender, cEventArgs_JobID e);
        int DiscoveryCallback(object sender, cEventArgs_Discovery e);
        int AdvertiseByebyeCallback(object sender, cEventArgs_Advertise e);
        int ImageCallback(object sender, cEventArgs_Image e);
        int BoxJobCallback(object sender, cEventArgs_BoxJob e);
        /// <summary>
        /// This and the four panel methods below each have the same signature as one of the
        /// DEVPANEL delegates, taking the same event-arguments type.
        /// </summary>
        int PanelDisconnectCallback(object sender, cEventArgs_DevPanel_RequestDisconnect e);
        int PanelConnectCallback(object sender, cEventArgs_DevPanel_RequestConnect e);
        int PanelAddrCallback(object sender, cEventArgs_DevPanel_RequestAddrList e);
        int PanelAddIndexCallback(object sender, cEventArgs_DevPanel_AddrIndexList e);
        int PanelAddSetUpScnCallback(object sender, cEventArgs_DevPanel_AddrSetupScrn e);
    }
}
