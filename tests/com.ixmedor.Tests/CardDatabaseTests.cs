using com.ixmedor;
using Xunit;

namespace com.ixmedor.Tests;

public class CardDatabaseTests : IClassFixture<CardData>
{
    private readonly CardData data;

    public CardDatabaseTests(CardData data)
    {
        this.data = data;
    }

    [Fact]
    public void InitInstallsTheShippedDataOnceAndReusesIt()
    {
        string baseDir = Directory.CreateTempSubdirectory().FullName;
        var sys = new DbSystem();
        Assert.Equal("", sys.init(baseDir, CardData.Zip, 209, CardData.Md5));
        Assert.Equal(209, sys.getDbDirVersion());
        string installed = Path.Combine(baseDir, "dbdir-209");
        // A marker in the installed folder must survive the second init, which shows that init
        // reuses the folder rather than unpacking again.
        File.WriteAllText(Path.Combine(installed, "marker"), "kept");

        var again = new DbSystem();
        Assert.Equal("", again.init(baseDir, CardData.Zip, 209, CardData.Md5));
        Assert.True(File.Exists(Path.Combine(installed, "marker")));
        // Reusing the folder must not leave a second dbdir folder beside it.
        Assert.Single(Directory.GetDirectories(baseDir, "dbdir-*"));

        // Only a version above the installed 209 counts as an update. The same version gives none,
        // but its source is still parsed.
        Assert.True(again.parseUpdateInfo("{\"version\": 210, \"source\": \"https://x/y.zip\", \"md5\": \"ab\"}").hasUpdate);
        var same = again.parseUpdateInfo("{\"version\": 209, \"source\": \"https://x/y.zip\", \"md5\": \"ab\"}");
        Assert.False(same.hasUpdate);
        Assert.Equal("https://x/y.zip", same.source);
        Directory.Delete(baseDir, true);
    }

    [Fact]
    public void WrongMd5GivesAnErrorAndInstallsNothing()
    {
        string baseDir = Directory.CreateTempSubdirectory().FullName;
        // A checksum that doesn't match gives an error and leaves the base folder empty, with no
        // partial install.
        string res = new DbSystem().init(baseDir, CardData.Zip, 209, "00000000000000000000000000000000");
        Assert.NotEqual("", res);
        Assert.Empty(Directory.GetFileSystemEntries(baseDir));
        Directory.Delete(baseDir, true);
    }

    [Fact]
    public void CardFoundByMvidHasItsFields()
    {
        Card wolf = data.Find(1010);
        Assert.Equal("Thornback Wolf", wolf.name());
        Assert.Equal("KTS", wolf.expansion());
        Assert.Equal("Kestrel Tides", wolf.setTitle);
        Assert.Equal("C", wolf.rarity());
        Assert.Equal("{2}{G}", wolf.manaCost());
        Assert.Equal(3, wolf.cmc());
        Assert.Equal("Creature — Wolf 3/2", wolf.typeAndPt());
        Assert.True(wolf.isCreature() && !wolf.isLand());
        Assert.True(wolf.isColor(CardColor.COLOR_GREEN) && !wolf.isColor(CardColor.COLOR_RED));
        Assert.Equal((int)ColorOrder.COLORORDER_GREEN, wolf.colorOrder());
        Assert.Equal("thumb/KTS/1010.jpg", wolf.thumbPath());
        // {2}{G} gives two symbols indexed from 0, so index 1 is the G.
        Assert.Equal(2, wolf.getManaSymbolsCount());
        Assert.Equal("G", wolf.getManaSymbol(1));
        Assert.True(File.Exists(wolf.getManaSymbolPath(1)));

        Card rain = data.Find(1012);
        Assert.False(rain.isFormatLegal(TournamentFormat.TOUR_STANDARD));
        Assert.True(rain.isFormatLegal(TournamentFormat.TOUR_MODERN));
        Assert.True(data.Find(1015).isPlaneswalker());
        Assert.True(data.Find(1015).isColor(CardColor.COLOR_BLUE));
        Assert.Equal((int)ColorOrder.COLORORDER_GOLD, data.Find(1015).colorOrder());
        Assert.True(data.Find(1016).isSplitCard());
        Assert.True(data.Find(1005).isBasicLand());
        Assert.True(data.Find(1021).content_warning());
        // A missing mvid gives false from findCard, and an empty card rather than null from
        // findCard_v2.
        Assert.False(data.Db.findCard(9999, new Card()));
        Assert.True(data.Db.findCard_v2(9999).isEmpty());
    }

    [Fact]
    public void CardFoundByNameAndByNameAndSet()
    {
        var card = new Card();
        // Lookup by name ignores case and gives printing 1022. Adding the set picks the KTS
        // printing 1010 instead.
        Assert.True(data.Db.findCardByName("thornback wolf", card));
        Assert.Equal(1022, card.mvid());
        Assert.True(data.Db.findCardByNameAndSet("Thornback Wolf", "KTS", card));
        Assert.Equal(1010, card.mvid());
        // findCardLikeName matches part of a name, ignoring case.
        Assert.True(data.Db.findCardLikeName("rebuke", card));
        Assert.Equal(1011, card.mvid());
        Assert.False(data.Db.findCardByName("No Such Card", card));
        Assert.Equal(2, data.Db.findAllByName("Forest").count());
    }

    [Fact]
    public void BothFacesOfADoubleFacedCard()
    {
        Card day = data.Find(1017), night = data.Find(1018);
        Assert.True(day.isDaySide() && !day.isNightSide());
        Assert.True(night.isNightSide());
        Assert.Equal(1018, day.transformMvid());
        Assert.Equal(1017, night.transformMvid());
    }

    [Fact]
    public void IconPathsExist()
    {
        Assert.True(File.Exists(data.Sys.getSetIconPath("KTS")));
        Assert.EndsWith("KTS-r.png", data.Sys.getSetIconPath("KTS", "R"));
        // Rarity "L" gives the same icon as no rarity, "R" gives the -r icon, and an unknown set
        // gives an empty path.
        Assert.Equal(data.Sys.getSetIconPath("KTS"), data.Sys.getSetIconPath("KTS", "L"));
        Assert.Equal("", data.Sys.getSetIconPath("ZZZ"));
        Assert.True(File.Exists(data.Sys.getManaSymbolPath("U")));
        Assert.True(File.Exists(data.Sys.getPriceIconPath("cardshark")));
    }

    [Fact]
    public void SetListHasItsBlocks()
    {
        CardExpansionList list = data.Sys.getExpList();
        Assert.Equal(2, list.getBlockCount());
        Assert.Equal("Kestrel", list.getBlock(0).getTitle());
        Assert.Equal(2, list.getBlock(0).getExpansionCount());
        Assert.Equal("Kestrel Return", list.getBlock(0).getExpansion(1).getTitle());
        Assert.Equal("Hollow Vane", list.getExpansionById("HVN").getTitle());
        Assert.Null(list.getExpansionById("ZZZ"));
        // reverse puts the last block, Core, first.
        Assert.Equal("Core", list.reverse().getBlock(0).getTitle());
        // filter keeps only blocks with a matching expansion, and only those expansions; "return"
        // matches "Kestrel Return" whatever the case.
        CardExpansionList found = list.filter("return");
        Assert.Equal(1, found.getBlockCount());
        Assert.Equal("KTR", found.getBlock(0).getExpansion(0).getId());
    }
}
