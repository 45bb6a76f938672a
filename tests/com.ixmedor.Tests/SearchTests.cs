/*
 * Each search applies the current state and owned collection to the params, then sets text, page
 * and uniqueness, and reads the results back as card ids in order. xUnit rebuilds the fields for
 * every test, so chosen options and owned cards never carry from one test to another. Tests cover
 * text, combined filters, collection filters, unique printings, paging, serialisation and
 * content-flagged cards.
 */
using com.ixmedor;
using Xunit;

namespace com.ixmedor.Tests;

/// <summary>
/// Searches as the collection page runs them (UiSearchOptions): choices applied to a state, the
/// state applied to the parameters, then the text, page and uniqueness.
/// </summary>
public class SearchTests : IClassFixture<CardData>
{
    private readonly CardData data;
    private readonly SearchOptions opts = new SearchOptions();
    private readonly SearchOptionsState state = new SearchOptionsState();
    private readonly CardCollection coll = new CardCollection();

    public SearchTests(CardData data)
    {
        this.data = data;
        opts.setExpansionList(data.Sys.getExpList());
        opts.init();
    }

    private List<int> Search(string text = "", bool unique = true, int page = 0, SearchCardParams p = null)
    {
        // When a caller passes params, the state is applied onto them, so flags set beforehand
        // such as showContent are kept.
        p ??= new SearchCardParams();
        dbcrosswin.apply(p, state, coll);
        p.setSearchText(text);
        p.setPage(page);
        p.setUnique(unique);
        var results = new SearchCardResults();
        data.Db.searchCards(p, results);
        return Enumerable.Range(0, results.count()).Select(results.getMvid).ToList();
    }

    private void Choose(string cat, string id, bool set = true)
    {
        // Looks a row up by id in the first section of a category; passing false removes that
        // choice again.
        dbcrosswin.apply(state, opts.getCategory(cat).getSection(0).getRowById(id), set);
    }

    [Fact]
    public void TextSearch()
    {
        // The assertion fixes order as well as content: 1016 comes before 1011.
        Assert.Equal(new[] { 1016, 1011 }, Search("counter target"));
        Assert.Empty(Search("no such words"));
    }

    [Fact]
    public void ColorAndRarityFiltersTogether()
    {
        Choose("coloronly", "R");
        Choose("rarity", "R");
        // Colour R with rarity R leaves only 1012. Adding colour U changes nothing here, while
        // adding rarity M brings in 1015, so a second rarity widens the result.
        Assert.Equal(new[] { 1012 }, Search());
        Assert.Equal("Red", dbcrosswin.getText(opts.getCategory("coloronly"), state));
        Choose("coloronly", "U");
        Assert.Equal(new[] { 1012 }, Search());
        Choose("rarity", "M");
        Assert.Equal(new[] { 1012, 1015 }, Search());
        Assert.Equal("Blue, Red", dbcrosswin.getText(opts.getCategory("coloronly"), state));
        Choose("coloronly", "R", false);
        Assert.Equal("Blue", dbcrosswin.getText(opts.getCategory("coloronly"), state));
        // A category with nothing chosen reads as Any.
        Assert.Equal("Any", dbcrosswin.getText(opts.getCategory("cmc"), state));
    }

    [Fact]
    public void OwnedAndNotOwnedCollectionFilters()
    {
        coll.setRegularQty(1010, 2);
        coll.setFoilQty(1012, 1);
        SearchOptionSection choices = opts.getCollSection();
        dbcrosswin.apply(state, choices.getRow(1), true);
        // Row 1 returns both held cards, regular or foil. Row 3, replacing it, keeps only 1012,
        // the card held only as foil.
        Assert.Equal(new[] { 1012, 1010 }, Search());
        dbcrosswin.apply(state, choices.getRow(3), true);
        Assert.Equal(new[] { 1012 }, Search());
        dbcrosswin.apply(state, choices.getRow(2), true);
        // Choosing row 2 replaces the earlier row, so one row of this section is selected at a
        // time.
        Assert.Equal(2, dbcrosswin.getSelectedRow(choices, state));
        // With unique off, every printing is checked: neither held card appears, and 1022 does.
        List<int> notOwned = Search(unique: false);
        Assert.DoesNotContain(1010, notOwned);
        Assert.DoesNotContain(1012, notOwned);
        Assert.Contains(1022, notOwned);
    }

    [Fact]
    public void UniqueAgainstAllPrintings()
    {
        Assert.Equal(new[] { 1006 }, Search("forest"));
        // 1005 and 1006 both match forest; unique keeps one of them, 1006.
        Assert.Equal(new[] { 1005, 1006 }, Search("forest", unique: false));
    }

    [Fact]
    public void PagingAcrossTwoPages()
    {
        // With sort row 1 the first page comes out in ascending casting cost, as checked below.
        dbcrosswin.apply(state, opts.getSortSection().getRow(1), true);
        var p = new SearchCardParams();
        p.setLimit(10);
        var first = new SearchCardResults();
        dbcrosswin.apply(p, state, coll);
        data.Db.searchCards(p, first);
        Assert.True(first.hasNextPage());
        Assert.False(first.hasPrevPage());

        // The same params are reused with only the page changed. The 15 matches split 10 and 5,
        // with no id on both pages.
        p.setPage(1);
        var second = new SearchCardResults();
        data.Db.searchCards(p, second);
        Assert.Equal(10, first.count());
        Assert.Equal(5, second.count());
        Assert.False(second.hasNextPage());
        Assert.True(second.hasPrevPage());
        var cards = Enumerable.Range(0, 10).Select(i => data.Find(first.getMvid(i)).cmc()).ToList();
        Assert.Equal(cards.OrderBy(c => c), cards);
        Assert.Empty(Enumerable.Range(0, 5).Select(second.getMvid).Intersect(Enumerable.Range(0, 10).Select(first.getMvid)));
    }

    [Fact]
    public void StateRoundTripsThroughSerialize()
    {
        Choose("cardtype2", "Creature");
        Choose("power", "3");
        dbcrosswin.apply(state, opts.getSortSection().getRow(2), true);
        dbcrosswin.apply(state, opts.getSortSection().getRow(3), true);
        var back = new SearchOptionsState();
        // Serialised state must round-trip exactly. Picking sort row 3 after row 2 leaves only row
        // 3 selected.
        dbcrosswin.deserialize(back, dbcrosswin.serialize(state));
        Assert.Equal(dbcrosswin.serialize(state), dbcrosswin.serialize(back));
        Assert.Equal(2, back.selectedCount());
        Assert.Equal(3, dbcrosswin.getSelectedRow(opts.getSortSection(), back));
        // A string with a single field is rejected with an exception.
        Assert.ThrowsAny<Exception>(() => dbcrosswin.deserialize(back, "one field only\n"));

        var p = new SearchCardParams();
        p.setSearchText("wolf");
        p.addSearch(dbcrosswin.SEARCH_PARAM_POWER, "3");
        var p2 = new SearchCardParams();
        // Params round-trip too, keeping both the text and the power search.
        p2.deserialize(p.serialize());
        Assert.Equal(p.serialize(), p2.serialize());
        Assert.True(p2.isSearchSet(dbcrosswin.SEARCH_PARAM_POWER, "3"));
    }

    [Fact]
    public void ContentFlaggedCardsHiddenAndShown()
    {
        // Content-flagged cards are left out unless the params call showContent first.
        Assert.Empty(Search("offering"));
        var p = new SearchCardParams();
        p.showContent();
        Assert.Equal(new[] { 1021 }, Search("offering", p: p));
    }
}
