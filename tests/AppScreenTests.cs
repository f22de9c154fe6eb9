/*
 * xUnit tests that register application screens on the device panel through the SDK, read them
 * back, list and delete them, and store and re-read the panel's device setting. Every call goes
 * through the Sdk object and the errcode field that DeviceTest provides, checking Return_OK or
 * Return_NG and, on failure, the code left in errcode. ScanApp builds one fully filled application
 * that tests either register as is or copy and break in one field, while Register and ListCount
 * wrap the set and list calls.
 */
using DRADEVIO.OpenApiSDKv3.Outer;
using DRADEVIO.OpenApiSDKv3.Outer.Struct;
using Xunit;

public class AppScreenTests : DeviceTest
{
    /// <summary>
    /// Each call builds a new instance with new arrays, so a test can change one field without
    /// touching other copies; ItemNum, SelectionNum and CategoryNum each match the length of the
    /// array they count (1, 2 and 1).
    /// </summary>
    private static cDevPanelSetAppScreenIPData ScanApp()
    {
        cDevPanelSetAppScreenIPData input = new cDevPanelSetAppScreenIPData();
        input.AppInfo.AppInfoMini.Name = "ScanToCloud";
        input.AppInfo.FirstScreen = eAppInfoFirstScreen.eAppInfoFirstScreen_txApp;
        input.AppInfo.FaxSetup.FileForm = 2;          // PDF
        input.AppInfo.ScanSetup.ResolutionScan = 4;   // 600dpi
        input.AppInfo.ScanSetup.Color = 1;            // FullColor
        input.AppInfo.SetupScrn.ItemNum = 1;
        input.AppInfo.SetupScrn.SetUpItem = new[] { new cSetupItem { Name = "Duplex" } };
        input.AppInfo.SetupScrn.SetUpItem[0].SelectInfo.SelectionNum = 2;
        input.AppInfo.SetupScrn.SetUpItem[0].SelectInfo.Selection = new[] { new cSelection { Name = "Off", Value = 0 }, new cSelection { Name = "On", Value = 1 } };
        input.AppInfo.AppAddrRoot.CategoryNum = 1;
        input.AppInfo.AppAddrRoot.AppAddrScrn = new[] { new cAppAddrScrn { CategoryNo = 3, Name = "Customers" } };
        return input;
    }

    /// <summary>
    /// The index is passed out even when the call fails, so on failure it holds whatever the SDK
    /// left in a fresh output, and it only means something after Return_OK.
    /// </summary>
    private int Register(cDevPanelSetAppScreenIPData input, out long index)
    {
        cDevPanelSetAppScreenOPData output = new cDevPanelSetAppScreenOPData();
        int ret = Sdk.DevPanel_SetAppScreen(input, ref output, ref errcode);
        index = output.Index;
        return ret;
    }

    /// <summary>
    /// Fails the test unless the list call succeeds and the List and ListParaInf sizes agree, then
    /// returns how many applications are listed.
    /// </summary>
    private int ListCount()
    {
        cDevPanelGetAppScreenListOPData list = new cDevPanelGetAppScreenListOPData();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.DevPanel_GetAppScreenList(new cDevPanelGetAppScreenListIPData(), ref list, ref errcode));
        Assert.Equal(list.List.ArraySize, list.ListParaInf.ArraySize);
        return list.List.ArraySize;
    }

    [Fact]
    public void RegisteredApplications_AreListedRead_AndDeleted()
    {
        // The set call is made directly here, not through Register, because the test also inspects
        // AppParaInfo of the output.
        cDevPanelSetAppScreenOPData registered = new cDevPanelSetAppScreenOPData();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.DevPanel_SetAppScreen(ScanApp(), ref registered, ref errcode));
        long scan = registered.Index, plain;
        // The parameter info is the application as registered, its document settings flagged 1 where given.
        Assert.Equal("ScanToCloud", registered.AppParaInfo.AppInfoMini.Name);
        // ScanApp gives FileForm 2, ResolutionScan 4 and Color 1, and each comes back as 1; the
        // equality also requires every other field of the two setups to be at its default.
        Assert.Equal(new cFaxSetup { FileForm = 1 }, registered.AppParaInfo.FaxSetup);
        Assert.Equal(new cScanSetup { ResolutionScan = 1, Color = 1 }, registered.AppParaInfo.ScanSetup);
        cDevPanelSetAppScreenIPData other = new cDevPanelSetAppScreenIPData();
        other.AppInfo.AppInfoMini.Name = "Plain";
        Assert.Equal(OpenApiSDKv3.Return_OK, Register(other, out plain));
        // The two registrations must get different indexes, since the rest of the test addresses
        // the scan application only by its index.
        Assert.NotEqual(scan, plain);
        Assert.Equal(2, ListCount());

        cDevPanelGetAppScreenOPData app = new cDevPanelGetAppScreenOPData();
        // The get call takes an int Index, hence the cast of the long returned by registration.
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.DevPanel_GetAppScreen(new cDevPanelGetAppScreenIPData { Index = (int)scan }, ref app, ref errcode));
        Assert.Equal("ScanToCloud", app.AppInfo.AppInfoMini.Name);
        Assert.Equal(eAppInfoFirstScreen.eAppInfoFirstScreen_txApp, app.AppInfo.FirstScreen);
        // Read-back gives the values set (2, 4, 1), while ResolutionFax, never set, reads 0 both
        // here and in AppInfoParaInf.
        Assert.Equal(2, app.AppInfo.FaxSetup.FileForm);
        Assert.Equal(0, app.AppInfo.FaxSetup.ResolutionFax);
        Assert.Equal(4, app.AppInfo.ScanSetup.ResolutionScan);
        Assert.Equal(1, app.AppInfo.ScanSetup.Color);
        Assert.Equal(1, app.AppInfoParaInf.FaxSetup.FileForm);
        Assert.Equal(0, app.AppInfoParaInf.FaxSetup.ResolutionFax);
        Assert.Equal(1, app.AppInfoParaInf.ScanSetup.ResolutionScan);
        Assert.Equal("On", app.AppInfo.SetupScrn.SetUpItem[0].SelectInfo.Selection[1].Name);
        // The one address category given in AppAddrRoot's array is read back as a single
        // AppAddrScrn.
        Assert.Equal("Customers", app.AppInfo.AppAddrScrn.Name);

        cDevPanelDeleteAppScreenIPData delete = new cDevPanelDeleteAppScreenIPData { Index = (int)scan };
        // DeleteAppScreen answers with a bool rather than a return code; true here and one
        // application left in the list.
        Assert.True(Sdk.DevPanel_DeleteAppScreen(delete, ref errcode));
        Assert.Equal(1, ListCount());
        // Once deleted, the index no longer resolves: Return_NG with ERR_NONEXISTENT, and a second
        // delete gives false with the same code.
        Assert.Equal(OpenApiSDKv3.Return_NG, Sdk.DevPanel_GetAppScreen(new cDevPanelGetAppScreenIPData { Index = (int)scan }, ref app, ref errcode));
        Assert.Equal((int)eComErrorCode.ERR_NONEXISTENT, errcode);
        Assert.False(Sdk.DevPanel_DeleteAppScreen(delete, ref errcode));
        Assert.Equal((int)eComErrorCode.ERR_NONEXISTENT, errcode);
    }

    [Fact]
    public void BrokenParameters_GiveErrPara_AndRegisterNothing()
    {
        long index;
        // Each broken copy of ScanApp differs in one field: an empty name, FileForm 8, or
        // SelectionNum 3 against two Selection entries.
        cDevPanelSetAppScreenIPData noName = ScanApp();
        noName.AppInfo.AppInfoMini.Name = "";
        Assert.Equal(OpenApiSDKv3.Return_NG, Register(noName, out index));
        Assert.Equal((int)eComErrorCode.ERR_PARA, errcode);

        cDevPanelSetAppScreenIPData undefined = ScanApp();
        undefined.AppInfo.FaxSetup.FileForm = 8;
        Assert.Equal(OpenApiSDKv3.Return_NG, Register(undefined, out index));
        Assert.Equal((int)eComErrorCode.ERR_PARA, errcode);

        cDevPanelSetAppScreenIPData miscounted = ScanApp();
        miscounted.AppInfo.SetupScrn.SetUpItem[0].SelectInfo.SelectionNum = 3;
        Assert.Equal(OpenApiSDKv3.Return_NG, Register(miscounted, out index));
        Assert.Equal((int)eComErrorCode.ERR_PARA, errcode);
        // Zero listed shows that none of the three failed calls left an application registered.
        Assert.Equal(0, ListCount());
    }

    [Fact]
    public void DeviceSetting_IsStoredAndReadBack()
    {
        cDevPanelDeviceSettingIPData input = new cDevPanelDeviceSettingIPData();
        input.DeviceSetting = new cDeviceSetting { Language = "en", SleepTime = 5, AutoResetTime = 30 };
        cDevPanelDeviceSettingOPData output = new cDevPanelDeviceSettingOPData();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.DevPanel_SetDeviceSetting(input, ref output, ref errcode));
        // Replacing output before reading makes sure the assert checks what the get call returned,
        // not values left from the set call.
        output = new cDevPanelDeviceSettingOPData();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.DevPanel_GetDeviceSetting(ref output, ref errcode));
        Assert.Equal(input.DeviceSetting, output.DeviceSetting);
        // For the device setting, the ParaInf part equals the values themselves.
        Assert.Equal(output.DeviceSetting, output.DeviceSettingParaInf);
    }
}
