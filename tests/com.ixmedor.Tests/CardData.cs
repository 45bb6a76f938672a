using Xunit;
using System.Text.RegularExpressions;
using com.ixmedor;

namespace com.ixmedor.Tests;

/// <summary>
/// The card data the program ships, installed once into a temporary folder as the program's
/// start installs it (WpfCardDb: DbSystem.init with the zip, its version and INSTALLED_DBDIR_MD5).
/// </summary>
public sealed class CardData : IDisposable
{
    public static readonly string RepoRoot = FindRoot();
    public static readonly string Zip = Path.Combine(RepoRoot, "DeckedWpf", "dbdir-209.zip");
    public static readonly string Md5 = Regex.Match(
        File.ReadAllText(Path.Combine(RepoRoot, "DeckedWpf", "src", "WpfCardDb.cs")),
        "INSTALLED_DBDIR_MD5 = \"([0-9a-f]+)\"").Groups[1].Value;

    public readonly string BaseDir = Directory.CreateTempSubdirectory().FullName;
    public readonly DbSystem Sys = new DbSystem();
    public CardDatabase Db => Sys.getDb();

    public CardData()
    {
        string res = Sys.init(BaseDir, Zip, 209, Md5);
        if (res.Length > 0) throw new Exception(res);
    }

    public Card Find(int mvid)
    {
        var card = new Card();
        Assert.True(Db.findCard(mvid, card), $"card {mvid}");
        return card;
    }

    private static string FindRoot()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "Decked.slnx"))) dir = dir.Parent;
        return dir.FullName;
    }

    public void Dispose()
    {
        Directory.Delete(BaseDir, true);
    }
}
