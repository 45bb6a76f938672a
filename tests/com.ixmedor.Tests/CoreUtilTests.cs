using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Text;
using com.ixmedor;
using Xunit;

namespace com.ixmedor.Tests;

public class CoreUtilTests
{
    [Fact]
    public void Md5OfBytesAndOfFile()
    {
        byte[] bytes = Encoding.ASCII.GetBytes("The quick brown fox jumps over the lazy dog");
        Assert.Equal("9e107d9d372bb6826bd81d3542a419d6", dbcrosswin.md5(bytes, bytes.Length));
        // A length of 0 hashes no bytes, whatever the buffer holds.
        Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", dbcrosswin.md5(bytes, 0));

        string file = Path.GetTempFileName();
        File.WriteAllBytes(file, bytes);
        Assert.Equal("9e107d9d372bb6826bd81d3542a419d6", dbcrosswin.md5File(file));
        File.Delete(file);
        // A missing file gives an empty string rather than an exception.
        Assert.Equal("", dbcrosswin.md5File(file));
    }

    [Fact]
    public void UnzipExtractsFoldersAndReportsErrors()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        string zip = Path.Combine(dir, "data.zip");
        using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
        {
            using (var w = new StreamWriter(archive.CreateEntry("a.txt").Open())) w.Write("alpha");
            using (var w = new StreamWriter(archive.CreateEntry("sub/b.txt").Open())) w.Write("beta");
        }
        string dest = Path.Combine(dir, "out");

        Assert.Equal("", dbcrosswin.unzip(zip, dest));
        Assert.Equal("alpha", dbcrosswin.readFile(Path.Combine(dest, "a.txt")));
        Assert.Equal("beta", File.ReadAllText(Path.Combine(dest, "sub", "b.txt")));
        // A missing archive gives an error message rather than an exception.
        Assert.NotEqual("", dbcrosswin.unzip(Path.Combine(dir, "missing.zip"), dest));
        Directory.Delete(dir, true);
    }

    private delegate void LoggerCallback(int logLevel, string message);

    [DllImport("dbcrosswin")]
    private static extern void register_logger(LoggerCallback callback);

    [Fact]
    public void LogLineReachesRegisteredLogger()
    {
        var lines = new List<(int, string)>();
        // The callback runs from the native logger, so the list is locked while it is added to.
        LoggerCallback cb = (level, msg) => { lock (lines) lines.Add((level, msg)); };
        register_logger(cb);
        try
        {
            dbcrosswin.log(dbcrosswin.LOGLEVEL_WARN, "disk is low");
            dbcrosswin.logInfo("started");
        }
        finally
        {
            // The native side keeps only a function pointer to the delegate. The logger is cleared
            // first, and KeepAlive holds cb until then, because calling a collected delegate would
            // crash.
            register_logger(null);
            GC.KeepAlive(cb);
        }
        Assert.Contains((dbcrosswin.LOGLEVEL_WARN, "disk is low"), lines);
        Assert.Contains((dbcrosswin.LOGLEVEL_INFO, "started"), lines);
    }

    [Fact]
    public void StringHelpers()
    {
        Assert.Equal("mixed case", dbcrosswin.lower("MiXeD Case"));
        Assert.Equal("abc", dbcrosswin.tolowerc("ABC"));
        Assert.Equal("a b", dbcrosswin.trim(" \t a b \r\n"));
        Assert.Equal("", dbcrosswin.trim("   "));
        Assert.True(dbcrosswin.isint("-42"));
        Assert.False(dbcrosswin.isint("4x"));
        Assert.False(dbcrosswin.isint("-"));
        Assert.Equal(42, dbcrosswin.stringToInt(" 42 ", 7));
        Assert.Equal(7, dbcrosswin.stringToInt("forty", 7));
        // A number outside the int range gives the default, like text that isn't a number.
        Assert.Equal(7, dbcrosswin.stringToInt("99999999999", 7));
        Assert.True(dbcrosswin.startsWith("Island", "Is"));
        // The text comes first and the prefix second.
        Assert.False(dbcrosswin.startsWith("Is", "Island"));
        Assert.Equal("core-set-2021", dbcrosswin.slugify("  Core Set: 2021! "));
        // Space and slash are escaped, while ~ is kept.
        Assert.Equal("a%20b%2Fc~", dbcrosswin.escapeUrl("a b/c~"));
        Assert.Equal("true", dbcrosswin.boolToString(true));
        Assert.Equal("-5", dbcrosswin.intToString(-5));
        Assert.ThrowsAny<Exception>(() => dbcrosswin.trim(null));
        Assert.True(dbcrosswin.ticksNow() > 1_600_000_000_000L);
    }
}
