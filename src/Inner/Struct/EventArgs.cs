/*
 * Declares three EventArgs subclasses with no members of their own, so they carry no data beyond
 * the base type.
 */
using System;

namespace DRADEVIO.OpenApiSDKv3.Inner.Struct
{
    //----------------------------------------------------------------
    // <summary>INotifyEventsのイベント引数(本SDKからは発行しない)</summary>
    //----------------------------------------------------------------
    public class cEventArgs_Advertise : EventArgs
    {
    }

    public class cEventArgs_Image : EventArgs
    {
    }

    public class cEventArgs_BoxJob : EventArgs
    {
    }
}
