using DRADEVIO.OpenApiSDKv3.Outer.Struct;
namespace DRADEVIO.OpenApiSDKv3.Outer
{
    //  EVENTデリゲート
    public delegate int EVENT_CALLBACK(object sender, cEventArgs_Event e);

    //  JOB_IDデリゲート
    public delegate int JOBID_CALLBACK(object sender, cEventArgs_JobID e);

    //  DISCOVERYデリゲート
    public delegate int DISCOVERY_CALLBACK(object sender, cEventArgs_Discovery e);

    //  操作パネル.接続要求デリゲート
    public delegate int DEVPANEL_REQUESTCONNECT_CALLBACK(object sender, cEventArgs_DevPanel_RequestConnect e);

    //  操作パネル.切断要求デリゲート
    public delegate int DEVPANEL_REQUESTDISCONNECT_CALLBACK(object sender, cEventArgs_DevPanel_RequestDisconnect e);

    //  操作パネル.アドレス帳一覧要求デリゲート
    public delegate int DEVPANEL_REQUESTADDRLIST_CALLBACK(object sender, cEventArgs_DevPanel_RequestAddrList e);

    //  操作パネル.アドレス帳一覧インデキスイベントデリゲート
    public delegate int DEVPANEL_ADDRINDEXLIST_CALLBACK(object sender, cEventArgs_DevPanel_AddrIndexList e);

    //  操作パネル.アドレス帳一覧設定画面設定イベントデリゲート
    public delegate int DEVPANEL_ADDRSETUPSCRN_CALLBACK(object sender, cEventArgs_DevPanel_AddrSetupScrn e);
}
