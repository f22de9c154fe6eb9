/*
 * Appends one timestamped line per message to OpenApiSDKv3.log in the folder of the loaded
 * assembly. A process-wide lock keeps concurrent writers in the process from interleaving or
 * colliding on the file.
 */
using System;
using System.IO;
using DRADEVIO.OpenApiSDKv3.Outer.Struct;

namespace DRADEVIO.OpenApiSDKv3.Inner
{
    //----------------------------------------------------------------
    // <summary>アセンブリと同じフォルダのOpenApiSDKv3.logへ追記する</summary>
    //----------------------------------------------------------------
    public static class CLogWriter
    {
        /// <summary>
        /// Resolved once at type initialization, so the path stays the same for the life of the
        /// process.
        /// </summary>
        private static readonly string LOGFILE = Path.Combine(Path.GetDirectoryName(typeof(CLogWriter).Assembly.Location), "OpenApiSDKv3.log");
        private static readonly object m_Lock = new object();

        public static void WriteLog(string sMessage)
        {
            lock (m_Lock)
            {
                // Local time to the millisecond precedes the message, and a platform line break
                // ends it.
                File.AppendAllText(LOGFILE, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + " " + sMessage + Environment.NewLine);
            }
        }

        public static void WriteGetDeviceGeneralLog(cDeviceGeneral DeviceGeneral)
        {
            WriteLog("DeviceGeneral ProductName:" + DeviceGeneral.ProductName
                     + ",SerialNumber:" + DeviceGeneral.SerialNumber
                     + ",Location:" + DeviceGeneral.Location);
        }
    }
}
