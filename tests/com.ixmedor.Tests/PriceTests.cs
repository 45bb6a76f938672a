/*
 * Runs price lookups end to end against a Python process that serves a price index on a free local
 * port. Each native download goes through a registered callback that fetches with HttpClient and
 * counts the request. PriceServer is a class fixture, so its process, callback and Downloads
 * counter last across all PriceTests. Tests compare the counter before and after a step to see how
 * many downloads that step caused. They cover single prices, failures, the on-disk index cache,
 * collection and deck reports, currency formatting and CSV export.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using com.ixmedor;
using Xunit;

namespace com.ixmedor.Tests;

/// <summary>
/// The price index stand-in (stubs/price-server) on this machine, and the host's part of a
/// download as the program gives it (DbCrossCoreFetchUrl): a callback that fetches with HttpClient.
/// </summary>
public sealed class PriceServer : IDisposable
{
    /// <summary>
    /// The lambda below returns true only after handing the body over with alloc_network_data, and
    /// false on any exception.
    /// </summary>
    private delegate bool FetchUrlCallback(string url, IntPtr networkData);

    [DllImport("dbcrosswin")]
    private static extern void register_fetch_url(FetchUrlCallback callback);
    [DllImport("dbcrosswin")]
    private static extern void alloc_network_data(IntPtr data, byte[] src, int len);

    private static readonly HttpClient http = new HttpClient();
    private readonly Process server;
    /// <summary>
    /// Held in a field so the delegate stays reachable while native code keeps its function
    /// pointer; a collected delegate would fail on the next callback.
    /// </summary>
    private readonly FetchUrlCallback callback;
    /// <summary>
    /// Incremented with Interlocked so concurrent callbacks cannot lose a count.
    /// </summary>
    public int Downloads;
    public readonly string IndexUrl;

    public PriceServer()
    {
        // Port argument 0 lets the server choose a free port. It must print that port as the
        // second space-separated word of its first output line, which is read next.
        server = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(CardData.RepoRoot, "stubs", "price-server", "serve.py")}\" 0")
        {
            RedirectStandardOutput = true,
        });
        string port = server.StandardOutput.ReadLine().Split(' ')[1];
        IndexUrl = $"http://127.0.0.1:{port}/cardshark/index.json";
        callback = (url, data) =>
        {
            Interlocked.Increment(ref Downloads);
            try
            {
                // Blocks on Result because the native caller waits for a bool. Any failure,
                // including a non-success HTTP status, becomes false.
                byte[] body = http.GetByteArrayAsync(url).Result;
                alloc_network_data(data, body, body.Length);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        };
        register_fetch_url(callback);
    }

    /// <summary>
    /// Each test names its own source id, and url overrides the index address for the failure
    /// cases.
    /// </summary>
    public CardPriceSource Source(string id, string url = null) =>
        new CardPriceSource { sourceId = id, name = "Stub", currency = "USD", indexUrl = url ?? IndexUrl };

    public void Dispose()
    {
        // Kill then wait, so the process has exited before the fixture is gone.
        server.Kill();
        server.WaitForExit();
    }
}

public class PriceTests : IClassFixture<CardData>, IClassFixture<PriceServer>
{
    private readonly CardData data;
    private readonly PriceServer server;

    public PriceTests(CardData data, PriceServer server)
    {
        this.data = data;
        this.server = server;
    }

    /// <summary>
    /// init runs before addPricer. The folder holds the downloaded index, so pricers given the same
    /// folder share it.
    /// </summary>
    private static PricerSystem Pricer(string folder, params CardPriceSource[] sources)
    {
        var pricer = new PricerSystem();
        pricer.init(folder);
        foreach (var s in sources) pricer.addPricer(s);
        return pricer;
    }

    [Fact]
    public void RegularAndFoilPriceOfACard()
    {
        CardPriceSource src = server.Source("regular");
        PricerSystem pricer = Pricer(Directory.CreateTempSubdirectory().FullName, src);
        CardPrice rain = pricer.fetchPrice("regular", 1012);
        Assert.True(rain.isValid());
        Assert.Equal(350, rain.regularPrice.cents);
        Assert.Equal(1200, rain.foilPrice.cents);
        Assert.EndsWith("/card/1012", rain.regularPrice.link);
        // A card priced in both finishes is neither stale nor approximated.
        Assert.False(rain.isStale || rain.isFoilApprox());
        CardPrice lantern = pricer.fetchPrice("regular", 1013);
        Assert.True(lantern.isFoilApprox());
        Assert.Equal(120, lantern.foilApproxCents());
    }

    [Fact]
    public void UnknownCardAndUnreachableIndexGiveAnInvalidPrice()
    {
        // Binding port 0 and then stopping the listener yields a port nothing listens on, so the
        // down source cannot connect.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int closed = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        CardPriceSource down = server.Source("down", $"http://127.0.0.1:{closed}/index.json");
        PricerSystem pricer = Pricer(Directory.CreateTempSubdirectory().FullName, server.Source("up"), down);
        Assert.False(pricer.fetchPrice("up", 9999).isValid());
        Assert.False(pricer.fetchPrice("down", 1012).isValid());
        // An unknown card, an unreachable index and an unregistered source id each give an invalid
        // price; none of them throws.
        Assert.False(pricer.fetchPrice("nobody", 1012).isValid());

        // A report of several cards asks an index that cannot be had once, not once per card.
        var coll = new CardCollection();
        foreach (int mvid in new[] { 1010, 1011, 1012 }) coll.setRegularQty(mvid, 1);
        int before = server.Downloads;
        new CollectionReportGenerator().generate(data.Sys, coll, server.Source("down-report", down.indexUrl));
        Assert.Equal(before + 1, server.Downloads);
    }

    [Fact]
    public void ACachedIndexIsUsedWithoutASecondDownload()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        CardPriceSource src = server.Source("cached");
        int before = server.Downloads;
        // Three pricers share one folder: the first downloads the index and the later ones read it
        // from the folder, so Downloads rises by 1 in total.
        Pricer(folder, src).fetchPrice("cached", 1010);
        Pricer(folder, src).fetchPrice("cached", 1011);
        PricerSystem pricer = Pricer(folder, src);
        Assert.Equal(40, pricer.fetchPrice("cached", 1011).regularPrice.cents);
        Assert.Equal(25, pricer.fetchPrice("cached", 1010).regularPrice.cents);
        Assert.Equal(before + 1, server.Downloads);
    }

    [Fact]
    public void CollectionReportSectionTotals()
    {
        var coll = new CardCollection();
        coll.setRegularQty(1010, 2);
        coll.setFoilQty(1010, 1);
        coll.setRegularQty(1012, 1);
        CollectionReport report = new CollectionReportGenerator().generate(data.Sys, coll, server.Source("report"));
        CollectionReportSection total = report.getSection(0);
        Assert.Equal(3, total.price.regularPrice.qty);
        // Regular total: 2 of 1010 at 25 plus 1 of 1012 at 350 is 400 cents over 3 cards. The
        // single foil 1010 adds 110.
        Assert.Equal(2 * 25 + 350, total.price.regularPrice.cents);
        Assert.Equal(1, total.price.foilPrice.qty);
        Assert.Equal(110, total.price.foilPrice.cents);

        CollectionReportSection rarity = report.getSection(1);
        Assert.Equal("rarity", rarity.sectionId);
        // Row 1 of the rarity section is Rare here, and it holds 1012 alone.
        CollectionReportRow rare = rarity.getRow(1);
        Assert.Equal(("Rare", 1, 350), (rare.title, rare.price.regularPrice.qty, rare.price.regularPrice.cents));
        CollectionReportSection sets = report.getSection(3);
        Assert.Equal(1, sets.rowCount());
        Assert.Equal("KTS", sets.getRow(0).setId);

        var state = new SearchOptionsState();
        // Applying a report row sets the matching search filter, rarity R for the Rare row.
        report.apply(state, rare);
        Assert.True(state.isSearchSet(dbcrosswin.SEARCH_PARAM_RARITY, "R"));
    }

    [Fact]
    public void FormatCentsByCurrency()
    {
        // Symbol placement follows the currency: USD and EUR lead with a symbol, CHF trails with
        // its code, and no source gives no symbol. A minus sign goes before the symbol.
        Assert.Equal("$2.50", dbcrosswin.formatCents(server.Source("x"), 250));
        Assert.Equal("-$0.05", dbcrosswin.formatCents(server.Source("x"), -5));
        Assert.Equal("\u20ac12.00", dbcrosswin.formatCents(new CardPriceSource { currency = "EUR" }, 1200));
        Assert.Equal("3.07 CHF", dbcrosswin.formatCents(new CardPriceSource { currency = "CHF" }, 307));
        Assert.Equal("3.07", dbcrosswin.formatCents(null, 307));
    }

    [Fact]
    public void DeckPricedWithPartOfItOwned()
    {
        var deck = new Deck();
        deck.main().addCard(data.Find(1010), 4);
        deck.sb().addCard(data.Find(1012), 2);
        var coll = new CardCollection();
        coll.setRegularQty(1010, 3);
        CollectionReport report = dbcrosswin.priceDeck(deck, data.Sys, server.Source("deck"), coll);
        // The deck is 4 of 1010 at 25 plus 2 of 1012 at 350, which is 800 cents over 6 cards, so
        // sideboard cards count. The 3 owned 1010s are 75. The missing card of 1010 and both 1012s
        // make 25 + 700 = 725.
        Assert.Equal(new[] { ("Deck", 6, 800), ("Owned", 3, 75), ("Missing", 3, 725) },
                     Enumerable.Range(0, report.sectionCount()).Select(i => report.getSection(i))
                         .Select(s => (s.title, s.price.regularPrice.qty, s.price.regularPrice.cents)));
        // Card names in the buy link come after their quantity and are URL-encoded, with spaces as
        // %20.
        Assert.Contains("/buy?deck=4%20Thornback%20Wolf", dbcrosswin.buyDeckUrl(server.Source("deck"), deck));
    }

    [Fact]
    public void CsvRowsOfASmallCollection()
    {
        var coll = new CardCollection();
        coll.setRegularQty(1010, 2);
        coll.setFoilQty(1015, 1);
        // Prices print as decimal amounts from cents. A name holding a comma is quoted so its row
        // keeps nine columns.
        string csv = dbcrosswin.exportToCsv(coll, data.Sys, server.Source("csv"));
        Assert.Equal(new[]
        {
            "mvid,name,set,number,rarity,regular,foil,regular price,foil price",
            "1010,Thornback Wolf,KTS,101,C,2,0,0.25,1.10",
            "1015,\"Mira, Storm Oracle\",KTR,150,M,0,1,18.50,45.00",
        }, csv.TrimEnd('\n').Split('\n'));
    }
}
