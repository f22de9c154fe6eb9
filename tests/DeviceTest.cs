/*
 * Gives each test a device loaded from a state file and listening on a free loopback port, plus an
 * SDK connected to it. Dispose stops the device once the test ends.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using DeviceStandIn;
using DRADEVIO.OpenApiSDKv3.Outer;
using DRADEVIO.OpenApiSDKv3.Outer.Struct;

// Each test gets a fresh device stand-in on a free port, and an SDK connected to it.
public abstract class DeviceTest : IDisposable
{
    protected readonly Device Device;
    protected readonly OpenApiSDKv3 Sdk = new OpenApiSDKv3();
    /// <summary>
    /// Field initialisers run before the constructor body, so Start already has this port.
    /// </summary>
    protected readonly int Port = FreePort();
    protected int errcode;

    protected DeviceTest(string stateFile = "device.xml")
    {
        Device = new Device(Path.Combine(AppContext.BaseDirectory, stateFile));
        Device.Start(Port);
        cConnectOPData version = new cConnectOPData();
        // Whatever this Connect writes stays in errcode until a test makes its next call.
        Sdk.Connect(Connection(Port), ref version, ref errcode, false);
    }

    public static cConnectionInf Connection(int port)
    {
        return new cConnectionInf { HostName = "localhost", PortNo = port, TimeOut = 5 };
    }

    /// <summary>
    /// Binding port 0 makes the OS choose a free port. Stopping releases it, and the number is
    /// returned for another listener to bind.
    /// </summary>
    public static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    public void Dispose()
    {
        Device.Stop();
    }
}
