/*
 * Checks the SDK's connection, session, lock, registration and read calls against a device that
 * the DeviceTest base starts for each test. Each test asserts both the call's return value and the
 * error code it writes into the shared errcode field. Most tests use the Sdk that the base
 * constructor has already connected. The connection tests make their own Connect calls, and one
 * test builds an SDK that was never connected. UnknownAnswerTests rewrites the device's state file
 * before the base constructor runs, so the same device answers with one extra element and without
 * one operation.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using DRADEVIO.OpenApiSDKv3.Outer;
using DRADEVIO.OpenApiSDKv3.Outer.Struct;
using Xunit;

/// <summary>
/// xUnit creates a new instance for every fact, so each one gets its own device, its own Connect
/// from the base constructor and a fresh errcode.
/// </summary>
public class DeviceInfTests : DeviceTest
{
    [Fact]
    public void Connect_TakesTheVersionFromTheDevice()
    {
        cConnectOPData version = new cConnectOPData();
        // Sdk is already connected by the base constructor, yet this second Connect is still
        // expected to succeed and to fill version with the device's 3.2 as Major 3 and Minor 2.
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Connect(Connection(Port), ref version, ref errcode, true));
        Assert.Equal((int)eComErrorCode.OK, errcode);
        Assert.Equal(3, version.Version.Major);
        Assert.Equal(2, version.Version.Minor);
    }

    [Fact]
    public void Connect_WhereNothingListens_GivesErrIO2()
    {
        cConnectOPData version = new cConnectOPData();
        // FreePort hands back a port whose listener has already stopped, so the attempt finds
        // nothing there and is expected to fail with ERR_IO_2 rather than a timeout.
        Assert.Equal(OpenApiSDKv3.Return_NG, Sdk.Connect(Connection(FreePort()), ref version, ref errcode, false));
        Assert.Equal((int)eComErrorCode.ERR_IO_2, errcode);
    }

    [Fact]
    public void Call_ToADeviceThatNeverAnswers_GivesErrTimeout()
    {
        // Port 0 lets the OS pick the port. The listener completes TCP connections at socket
        // level, but nothing ever reads or answers, so the SDK's request waits for a reply that
        // never comes.
        TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        cConnectionInf inf = Connection(((IPEndPoint)silent.LocalEndpoint).Port);
        // Lowering TimeOut from the 5 that Connection sets down to 1 keeps the wait before
        // ERR_TIMEOUT short.
        inf.TimeOut = 1;
        cConnectOPData version = new cConnectOPData();
        Assert.Equal(OpenApiSDKv3.Return_NG, Sdk.Connect(inf, ref version, ref errcode, false));
        Assert.Equal((int)eComErrorCode.ERR_TIMEOUT, errcode);
        silent.Stop();
    }

    [Fact]
    public void Login_ChecksTheCredentials_AndLogoutEndsTheSession()
    {
        // The same cLoginInf is used for a wrong and then a right password, so only Password
        // differs between the two attempts.
        cLoginInf login = new cLoginInf();
        login.LoginAuthInf.UserEnable = true;
        login.LoginAuthInf.User.UserName = "admin";
        login.LoginAuthInf.User.Password = "wrong";
        cLoginOPData output = new cLoginOPData();
        Assert.False(Sdk.Login(login, ref output, ref errcode));
        Assert.Equal((int)eComErrorCode.ERR_NOTREGIST, errcode);
        // Get_LastOpenAPIError reports which request failed and a text detail. After the rejected
        // Login it names Login and says the user is not registered.
        cLastOpenAPIError last = new cLastOpenAPIError();
        Sdk.Get_LastOpenAPIError(ref last);
        Assert.Equal("Login", last.FaultRequest);
        Assert.Contains("not registered", last.ErrorDetails);

        login.LoginAuthInf.User.Password = "admin123";
        Assert.True(Sdk.Login(login, ref output, ref errcode));
        Assert.Equal(eComGUICloseCode.OK, output.UserGUICloseCode);
        Assert.Equal("admin", output.LoginAuthInf.User.UserName);
        Assert.True(Sdk.Logout(ref errcode));
        Assert.Equal((int)eComErrorCode.OK, errcode);
        // After the successful Login and Logout, the recorded fault is expected to be cleared, so
        // FaultRequest reads as empty.
        Sdk.Get_LastOpenAPIError(ref last);
        Assert.Equal("", last.FaultRequest);
        // With no session left, a second Logout is an invalid operation rather than a quiet
        // success.
        Assert.False(Sdk.Logout(ref errcode));
        Assert.Equal((int)eComErrorCode.ERR_INVAILD_OPERATION, errcode);
    }

    [Fact]
    public void DeviceLock_CannotBeEnteredTwice()
    {
        // The lock is one level deep. A second Enter while it is held fails with
        // ERR_INVAILD_OPERATION, and after one Exit a further Exit fails as well.
        Assert.True(Sdk.Enter_DeviceLock(new cEnterDeviceLockIPData(), ref errcode));
        Assert.False(Sdk.Enter_DeviceLock(new cEnterDeviceLockIPData(), ref errcode));
        Assert.Equal((int)eComErrorCode.ERR_INVAILD_OPERATION, errcode);
        Assert.True(Sdk.Exit_DeviceLock(ref errcode));
        Assert.False(Sdk.Exit_DeviceLock(ref errcode));
    }

    [Fact]
    public void PanelAndSessionCalls_ThatThrow_GiveErrUnexp()
    {
        // Never connected: the call throws before it reaches a device.
        OpenApiSDKv3 unconnected = new OpenApiSDKv3();
        // code is reset to OK before each call, so every assert sees only the value written by
        // that call.
        int code = (int)eComErrorCode.OK;
        Assert.False(unconnected.Enter_DeviceLock(new cEnterDeviceLockIPData(), ref code));
        Assert.Equal((int)eComErrorCode.ERR_UNEXP, code);
        code = (int)eComErrorCode.OK;
        Assert.False(unconnected.Exit_DeviceLock(ref code));
        Assert.Equal((int)eComErrorCode.ERR_UNEXP, code);
        code = (int)eComErrorCode.OK;
        Assert.False(unconnected.Logout(ref code));
        Assert.Equal((int)eComErrorCode.ERR_UNEXP, code);
    }

    [Fact]
    public void RegistAbbr_GivesEachEntryItsNumber()
    {
        // Registrations are numbered in order within a test, so the three calls here are expected
        // to get 1, 2 and 3.
        cRegistAbbrIPData input = new cRegistAbbrIPData();
        input.Abbr.Name = "Sales";
        input.Abbr.SendConfiguration.MultiAddressInfo.EmailMode.ToList.To = new[] { new cTo { Address = "sales@example.com" } };
        // ArraySize tells the SDK how many To entries to take, here the single one in the array.
        input.Abbr.SendConfiguration.MultiAddressInfo.EmailMode.ToList.ArraySize = 1;
        cRegistAbbrOPData first = new cRegistAbbrOPData();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Regist_Abbr(input, ref first, ref errcode));
        Assert.Equal(1, first.AbbrNo);

        // An output still holding earlier values gets only what the device answered.
        cRegistAbbrOPData second = new cRegistAbbrOPData { AbbrNo = 1, AbbrParaInf = input.Abbr };
        input.Abbr.Name = "Support";
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Regist_Abbr(input, ref second, ref errcode));
        Assert.Equal(new cRegistAbbrOPData { AbbrNo = 2 }, second);

        // Addresses handed over by pointer, read back to back.
        int size = Marshal.SizeOf<cTo>();
        IntPtr to = Marshal.AllocHGlobal(2 * size);
        Marshal.StructureToPtr(new cTo { Address = "a@example.com" }, to, false);
        Marshal.StructureToPtr(new cTo { Address = "b@example.com" }, to + size, false);
        cRegistAbbrIPData byPointer = new cRegistAbbrIPData();
        byPointer.Abbr.SendConfiguration.MultiAddressInfo.EmailMode.ToList.ToPtr = to;
        byPointer.Abbr.SendConfiguration.MultiAddressInfo.EmailMode.ToList.ArraySize = 2;
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Regist_Abbr(byPointer, ref second, ref errcode));
        // This is the third registration in the test, so it gets number 3, and second is reused
        // without being reset.
        Assert.Equal(3, second.AbbrNo);
        // The block is freed only after Regist_Abbr has returned, since the call reads the
        // addresses from it.
        Marshal.FreeHGlobal(to);
    }

    [Fact]
    public void PlainReads_ReturnTheDevicesValues()
    {
        // Each read fills its output from the device's state file, so every expected value below
        // has to match what that file holds.
        cGetDeviceGeneralOPData general = new cGetDeviceGeneralOPData();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Get_Device_General(ref general, ref errcode));
        Assert.Equal("MFP 5520 Color", general.DeviceGeneral.ProductName);
        cGetInterfaceSettingOPData iface = new cGetInterfaceSettingOPData();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Get_Interface_Setting(ref iface, ref errcode));
        Assert.True(iface.HttpsEnable);
        cGetNetworkSettingOPData network = new cGetNetworkSettingOPData();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Get_Network_Setting(ref network, ref errcode));
        Assert.Equal("mfp-2f", network.HostName);
        cGetControllerInfOPData controller = new cGetControllerInfOPData();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Get_ControllerInf(ref controller, ref errcode));
        Assert.Equal("G00-41", controller.FirmwareVersion);
        cGetLoadingOptionOPData option = new cGetLoadingOptionOPData();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Get_LoadingOption(ref option, ref errcode));
        Assert.Equal(4, option.PaperTrayNum);
        cGetSupportFunctionOPData support = new cGetSupportFunctionOPData();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Get_SupportFunction(ref support, ref errcode));
        Assert.True(support.SupportFunction.Scan);
        Assert.False(support.SupportFunction.Fax);
        // SupportParaInf is expected to hold the same content as SupportFunction.
        Assert.Equal(support.SupportFunction, support.SupportParaInf);
        cGetDevSSLCertificateOPData cert = new cGetDevSSLCertificateOPData();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Get_DevSSLCertificate(ref cert, ref errcode));
        Assert.Equal("CN=mfp-2f", cert.Certificate);
        cGetSystemConnection system = new cGetSystemConnection();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Get_SystemConnection(ref system, ref errcode));
        Assert.Equal(9100, system.PortNo);
        cGetDeviceStatusOPData status = new cGetDeviceStatusOPData();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Get_DeviceStatus(ref status, ref errcode));
        Assert.Equal("Ready to print", status.Message);
        cGetAuthCapabilityOPData auth = new cGetAuthCapabilityOPData();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Get_AuthCapability(ref auth, ref errcode));
        Assert.True(auth.TrackAuth);
        Assert.False(auth.ServerAuth);
    }

    [Fact]
    public void NumberedReads_ReturnTheEntryAsked_AndUnknownNumbersAreNonexistent()
    {
        // Font 2, macro 1 and server 2 exist in the device state. Font 9, macro 2 and server 3 do
        // not, and each of those answers Return_NG with ERR_NONEXISTENT.
        cGetFileInfFontOPData font = new cGetFileInfFontOPData();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Get_FileInf_Font(new cGetFileInfFontIPData { FontNo = 2 }, ref font, ref errcode));
        Assert.Equal("Gothic", font.FontName);
        // The output object is reused, so only the return value and errcode show the failure.
        Assert.Equal(OpenApiSDKv3.Return_NG, Sdk.Get_FileInf_Font(new cGetFileInfFontIPData { FontNo = 9 }, ref font, ref errcode));
        Assert.Equal((int)eComErrorCode.ERR_NONEXISTENT, errcode);

        cGetFileInfMacroOPData macro = new cGetFileInfMacroOPData();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Get_FileInf_Macro(new cGetFileInfMacroIPData { MacroNo = 1 }, ref macro, ref errcode));
        Assert.Equal("Letterhead", macro.MacroName);
        Assert.Equal(OpenApiSDKv3.Return_NG, Sdk.Get_FileInf_Macro(new cGetFileInfMacroIPData { MacroNo = 2 }, ref macro, ref errcode));
        Assert.Equal((int)eComErrorCode.ERR_NONEXISTENT, errcode);

        cGetMiddleServerSettingOPData server = new cGetMiddleServerSettingOPData();
        Assert.Equal(OpenApiSDKv3.Return_OK, Sdk.Get_MiddleServer_Setting(new cGetMiddleServerSettingIPData { ServerNo = 2 }, ref server, ref errcode));
        Assert.Equal("auth-radius", server.ServerName);
        Assert.Equal(OpenApiSDKv3.Return_NG, Sdk.Get_MiddleServer_Setting(new cGetMiddleServerSettingIPData { ServerNo = 3 }, ref server, ref errcode));
        Assert.Equal((int)eComErrorCode.ERR_NONEXISTENT, errcode);
    }
}

// A device whose answers hold an element the SDK does not know, and lack an operation.
public class UnknownAnswerTests : DeviceTest
{
    /// <summary>
    /// Changed runs as the argument to the base constructor, so the modified file exists before the
    /// base starts the device from it.
    /// </summary>
    public UnknownAnswerTests() : base(Changed()) { }

    private static string Changed()
    {
        // Single throws unless the Get_SupportFunction answer holds exactly one SupportFunction
        // element. Staple is added under that element, and the whole Get_AuthCapability answer is
        // dropped.
        XElement state = XElement.Load(Path.Combine(AppContext.BaseDirectory, "device.xml"));
        state.Element("Get_SupportFunction").Descendants("SupportFunction").Single().Add(new XElement("Staple", "true"));
        state.Element("Get_AuthCapability").Remove();
        // The result is saved under its own name, so device.xml itself stays as the other test
        // classes expect it.
        string file = Path.Combine(AppContext.BaseDirectory, "device-changed.xml");
        state.Save(file);
        return file;
    }

    [Fact]
    public void UnknownElements_GiveThePartialResult()
    {
        cGetSupportFunctionOPData support = new cGetSupportFunctionOPData();
        // The unrecognised Staple element turns the result into Return_OKPARA while errcode stays
        // OK, and known elements such as Print are still filled.
        Assert.Equal(OpenApiSDKv3.Return_OKPARA, Sdk.Get_SupportFunction(ref support, ref errcode));
        Assert.Equal((int)eComErrorCode.OK, errcode);
        Assert.True(support.SupportFunction.Print);
    }

    [Fact]
    public void AnOperationTheDeviceLacks_IsNotSupported()
    {
        cGetAuthCapabilityOPData auth = new cGetAuthCapabilityOPData();
        // With the answer removed from the state, the call fails with ERR_NO_SUPPORT_OPERATION
        // rather than ERR_NONEXISTENT.
        Assert.Equal(OpenApiSDKv3.Return_NG, Sdk.Get_AuthCapability(ref auth, ref errcode));
        Assert.Equal((int)eComErrorCode.ERR_NO_SUPPORT_OPERATION, errcode);
    }
}
