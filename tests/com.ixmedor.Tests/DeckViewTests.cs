/*
 * Checks how a CardSorter groups one fixed deck into named, counted lists for each sort type,
 * including a split against a collection and a split on text, and what DeckStats aggregates
 * report. The deck is built in the constructor, and xUnit makes a new class instance per test.
 * Every test therefore starts from the same 24 main-deck cards and 3 sideboard cards.
 */
using com.ixmedor;
using Xunit;

namespace com.ixmedor.Tests;

/// <summary>
/// The deck view's core as UiDeck drives it: a CardSorter with a sort type, collection and text,
/// sortDeck, its named lists; DeckStats and its aggregates.
/// </summary>
public class DeckViewTests : IClassFixture<CardData>
{
    private readonly CardData data;
    private readonly Deck deck = new Deck();

    public DeckViewTests(CardData data)
    {
        this.data = data;
        deck.main().addCard(data.Find(1010), 4);   // creature, cost 3, green
        deck.main().addCard(data.Find(1017), 2);   // creature, cost 2, green
        deck.main().addCard(data.Find(1012), 2);   // sorcery, cost 4, red, not in Standard
        deck.main().addCard(data.Find(1005), 10);  // basic land
        deck.main().addCard(data.Find(1004), 6);   // basic land
        deck.sb().addCard(data.Find(1011), 3);     // instant
    }

    /// <summary>
    /// A new sorter per call keeps one sort's settings out of the next. Each result pairs a list's
    /// name and total quantity with whether it is the sideboard list.
    /// </summary>
    private List<(string, int, bool)> Sort(CardSortType type, CardCollection coll = null, string text = "")
    {
        var sorter = new CardSorter();
        sorter.setSortType(type);
        sorter.setSortColl(coll);
        sorter.setSortText(text);
        sorter.sortDeck(data.Db, deck);
        return Enumerable.Range(0, sorter.listCount())
            .Select(i => (sorter.list(i).name(), sorter.list(i).qty(), sorter.isSideboardList(i))).ToList();
    }

    [Fact]
    public void SortedByTypeCostAndLegality()
    {
        // By type: creatures 4 + 2 = 6, the 2 sorceries, and lands 10 + 6 = 16. In each sort here
        // the sideboard comes last as its own list.
        Assert.Equal(new[] { ("Creatures", 6, false), ("Sorceries", 2, false), ("Lands", 16, false), ("Sideboard", 3, true) },
                     Sort(CardSortType.SORTBY_TYPE));
        Assert.Equal(new[] { ("Cost 2", 2, false), ("Cost 3", 4, false), ("Cost 4", 2, false), ("Lands", 16, false), ("Sideboard", 3, true) },
                     Sort(CardSortType.SORTBY_COST));
        // Only 1012 is marked not in Standard, so 24 − 2 = 22 main cards are legal.
        Assert.Equal(new[] { ("Legal in Standard", 22, false), ("Not legal in Standard", 2, false), ("Sideboard", 3, true) },
                     Sort(CardSortType.SORTBY_FORMAT_STANDARD));
        var info = new DeckSortInfo();
        Assert.Contains(Enumerable.Range(0, info.getSortItemCount()).Select(i => info.getSortItem(i)),
                        item => item.getSortType() == CardSortType.SORTBY_TEXT && item.getName() == "Text");
    }

    [Fact]
    public void SortedByCollectionListsTheMissingCards()
    {
        var coll = new CardCollection();
        coll.setRegularQty(1010, 1);
        coll.setRegularQty(1005, 20);
        coll.setRegularQty(1004, 6);
        var sorter = new CardSorter();
        sorter.setSortType(CardSortType.SORTBY_COLL);
        sorter.setSortColl(coll);
        sorter.sortDeck(data.Db, deck);
        // Owned counts cap the deck: 1010 gives 1 of 4, 1005 all 10 and 1004 all 6, which is 17 in
        // collection. Missing are 3 of 1010 plus 2 of 1017 and 2 of 1012, 7 in all. The unowned
        // sideboard becomes a missing sideboard list.
        Assert.Equal(new[] { ("In Collection", 17, false), ("Missing", 7, false), ("Sideboard (Missing)", 3, true) },
                     Enumerable.Range(0, sorter.listCount()).Select(i => (sorter.list(i).name(), sorter.list(i).qty(), sorter.isSideboardList(i))));
        Assert.True(sorter.isMissingList(1) && !sorter.isMissingList(0));
        CardList missing = sorter.list(1);
        Assert.Equal(3, missing.card(missing.idxOfMvid(1010)).qty());
    }

    [Fact]
    public void SortedByTextSplitsOnTheText()
    {
        // Only the 4 cards of 1010 match trample; the other 20 main cards fall into Other.
        Assert.Equal(new[] { ("Text: trample", 4, false), ("Other", 20, false), ("Sideboard", 3, true) },
                     Sort(CardSortType.SORTBY_TEXT, text: "trample"));
    }

    [Fact]
    public void StatsOfASmallDeck()
    {
        var stats = new DeckStats();
        stats.compile(deck);
        DeckStatsAggregate types = stats.cardTypes(), symbols = stats.manaSymbols(), curve = stats.manaCurve();
        stats = new DeckStats();
        // Dropping the DeckStats and forcing a collection checks that the aggregates stay readable
        // once the object that compiled them is gone.
        GC.Collect();

        Assert.Equal(new[] { ("Creature", 6), ("Sorcery", 2), ("Land", 16) },
                     Enumerable.Range(0, types.totalFactors()).Select(i => (types.factorTitle(i), types.factorTotal(i))));
        // Creatures are 6 of the 24 main cards, which is 25%.
        Assert.Equal(25.0, types.factorPercentage(0));
        // 1012's two red symbols on 2 cards give 4 red; 1010 and 1017 add one green each, 4 + 2 =
        // 6.
        Assert.Equal(new[] { ("R", 4), ("G", 6) },
                     Enumerable.Range(0, symbols.totalFactors()).Select(i => (symbols.factorTitle(i), symbols.factorTotal(i))));
        // The curve is indexed by casting cost from 0 and counts only the 8 non-land main cards: 2
        // at cost 2, 4 at cost 3 and 2 at cost 4.
        Assert.Equal(new[] { 0, 0, 2, 4, 2 }, Enumerable.Range(0, curve.totalFactors()).Select(curve.factorTotal));
        Assert.Equal("0", curve.factorTitle(0));
        var again = new DeckStats();
        again.compile(deck);
        // Average over the non-land cards: (2×2 + 4×3 + 2×4) / 8 = 24 / 8 = 3.
        Assert.Equal(3.0, again.avgCastingCost());
    }
}
