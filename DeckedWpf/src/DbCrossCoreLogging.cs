/*
 * Sends the native library's log messages to the console by registering a managed callback with
 * register_logger. The log level is received but ignored.
 */
namespace DeckedWpf;

using System;
using System.Runtime.InteropServices;

public static class DbCrossCoreLogging
{
    /// <summary>
    /// StdCall declares how the native side will call this pointer.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void LoggerCallback(int logLevel, string message);


    [DllImport("dbcrosswin")]
    private static extern void register_logger([MarshalAs(UnmanagedType.FunctionPtr)] LoggerCallback callback);

    private static void LogCallback(int logLevel, string message)
    {
        Console.WriteLine(message);
    }

    private static LoggerCallback logCallback = LogCallback; // capturing this instance so doesn't get GCd

    public static void InitLogging()
    {
        register_logger(logCallback);
    }
}
