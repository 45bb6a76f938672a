/*
 * Gives the native dbcrosswin library an HTTP fetcher. InitFetchUrl registers a managed callback
 * that downloads a URL with one shared HttpClient and hands the bytes to alloc_network_data along
 * with the networkData pointer it received.
 */
namespace DeckedWpf;

using System;
using System.Net.Http;
using System.Runtime.InteropServices;


public static class DbCrossCoreFetchUrl
{
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate bool FetchUrlCallback(string url, IntPtr networkData);

    [DllImport("dbcrosswin")]
    private static extern void register_fetch_url([MarshalAs(UnmanagedType.FunctionPtr)] FetchUrlCallback callback);
    [DllImport("dbcrosswin")]
    private static extern void alloc_network_data(IntPtr data, byte[] src, int len);

    private static HttpClient httpClient = new HttpClient();

    private static bool FetchUrl(string url, IntPtr networkData)
    {
        try
        {
            // Blocks on .Result because the native caller expects a synchronous bool; a failed
            // request or non-success status throws and is reported as false below.
            byte[] body = httpClient.GetByteArrayAsync(url).Result;

            alloc_network_data(networkData, body, body.Length);
            return true;
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            return false;
        }
    }

    private static FetchUrlCallback fetchUrlCallback = FetchUrl; // capturing this instance so doesn't get GCd

    public static void InitFetchUrl()
    {
        register_fetch_url(fetchUrlCallback);
    }

}
