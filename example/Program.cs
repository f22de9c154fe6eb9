// Example: connect to a device, log in, print its general information, log out.
// dotnet run --project example -- HOST PORT
using System;
using DRADEVIO.OpenApiSDKv3.Outer;
using DRADEVIO.OpenApiSDKv3.Outer.Struct;

class Program
{
    static int Main(string[] args)
    {
        OpenApiSDKv3 sdk = new OpenApiSDKv3();
        int errcode = 0;

        // Host name and port come from the first two command-line arguments. TimeOut is in
        // seconds, so requests wait up to 10 s.
        cConnectionInf connect = new cConnectionInf { HostName = args[0], PortNo = int.Parse(args[1]), TimeOut = 10 };
        cConnectOPData version = new cConnectOPData();
        // Connect reports its outcome as an int compared against Return_NG. The final false is
        // bUseSimWin, so the named host is used rather than a local simulator.
        if (OpenApiSDKv3.Return_NG == sdk.Connect(connect, ref version, ref errcode, false))
        {
            // Casting errcode to eComErrorCode prints the member name, for example ERR_TIMEOUT for
            // 3.
            Console.WriteLine("Connect failed: " + (eComErrorCode)errcode);
            return 1;
        }
        // The version numbers come back in version from the Connect reply.
        Console.WriteLine("OpenAPI version " + version.Version.Major + "." + version.Version.Minor);

        cLoginInf login = new cLoginInf();
        // UserEnable selects the user-name credentials; TrackEnable stays false as the struct
        // default.
        login.LoginAuthInf.UserEnable = true;
        login.LoginAuthInf.User.UserName = "admin";
        login.LoginAuthInf.User.Password = "admin123";
        cLoginOPData loginOut = new cLoginOPData();
        if (!sdk.Login(login, ref loginOut, ref errcode))
        {
            Console.WriteLine("Login failed: " + (eComErrorCode)errcode);
            return 1;
        }

        cGetDeviceGeneralOPData general = new cGetDeviceGeneralOPData();
        sdk.Get_Device_General(ref general, ref errcode);
        Console.WriteLine("Product:  " + general.DeviceGeneral.ProductName);
        Console.WriteLine("Serial:   " + general.DeviceGeneral.SerialNumber);
        Console.WriteLine("Location: " + general.DeviceGeneral.Location);

        sdk.Logout(ref errcode);
        return 0;
    }
}
