using com.ixmedor;
using Xunit;

namespace com.ixmedor.Tests;

public class CollectionTests : IClassFixture<CardData>
{
    private readonly CardData data;

    public CollectionTests(CardData data)
    {
        this.data = data;
    }

    [Fact]
    public void RegularAndFoilQuantitiesAreKeptApart()
    {
        var coll = new CardCollection();
        coll.setRegularQty(1010, 3);
        coll.setFoilQty(1010, 1);
        coll.setFoilQty(1012, 2);
        Assert.Equal(3, coll.item(1010).regularQty);
        Assert.Equal(1, coll.item(1010).foilQty);
        Assert.Equal(4, coll.totalQty(1010));
        // contains looks at regular copies only, and containsFoil at foils only.
        Assert.True(coll.contains(1010) && !coll.contains(1012) && coll.containsFoil(1012));
        Assert.Equal(3, coll.totalReg());
        // The foil total is 1 + 2 = 3.
        Assert.Equal(3, coll.totalFoil());

        coll.setRegularQty(1010, 0);
        coll.setFoilQty(1010, 0);
        // An item is empty once both counts are zero, and the collection is empty once every item
        // is.
        Assert.True(coll.item(1010).isEmpty());
        coll.setFoilQty(1012, 0);
        Assert.True(coll.isEmpty());
    }

    [Fact]
    public void CollectionRoundTripsThroughItsFileAndTheLegacyForm()
    {
        var coll = new CardCollection();
        coll.setRegularQty(1010, 3);
        coll.setFoilQty(1012, 2);
        var back = new CardCollection();
        back.deserialize(coll.serialize());
        Assert.Equal(3, back.item(1010).regularQty);
        Assert.Equal(2, back.item(1012).foilQty);
        Assert.Equal(coll.serialize(), back.serialize());

        var legacy = new CardCollection();
        legacy.deserialize(coll.serializeLegacy());
        Assert.Equal(coll.serialize(), legacy.serialize());

        // A failed deserialize throws and leaves the earlier contents in place, so 1010 still has
        // 3.
        Assert.ThrowsAny<Exception>(() => back.deserialize("COLL2\nnot a line\n"));
        Assert.Equal(3, back.item(1010).regularQty);
    }

    [Fact]
    public void DeckRoundTripsAsDecAndAsText()
    {
        var deck = new Deck();
        deck.main().addCard(data.Find(1010), 4);
        deck.main().addCard(data.Find(1016), 2);
        deck.main().addCard(data.Find(1005), 17);
        deck.sb().addCard(data.Find(1012), 3);
        deck.setNotes("Ramp\nthen burn");

        string dec = new DeckFormatter(deck).exportDec();
        var fromDec = new Deck();
        // An unknown card line in the input is skipped, so the export still equals the original.
        // The notes keep their line break.
        new DeckLoader(fromDec, data.Sys).loadDec(dec + "2 [KTS] No Such Card\n");
        Assert.Equal(dec, new DeckFormatter(fromDec).exportDec());
        Assert.Equal("Ramp\nthen burn", fromDec.notes());

        var fromText = new Deck();
        new DeckLoader(fromText, data.Sys).loadDec(new DeckFormatter(deck).exportMtgoText());
        // 4 + 2 + 17 = 23 cards in the main deck read back from MTGO text.
        Assert.Equal(23, fromText.main().totalQty());
        Assert.Equal(3, fromText.sb().cardQty("Ember Rain"));
        Assert.Equal(2, fromText.main().cardQty("Kindle // Quench"));
    }

    [Fact]
    public void NegativeCountsRemoveACard()
    {
        var set = new CardSet();
        Card wolf = data.Find(1010);
        set.addCard(wolf, 2);
        set.addCard(wolf, -1);
        Assert.Equal(1, set.cardQty("Thornback Wolf"));
        set.addCard(wolf, -3);
        Assert.True(set.isEmpty());
        // Removing more copies than there are empties the set. With the card gone, addCard returns
        // false.
        Assert.False(set.addCard(wolf, -1));
        Assert.True(set.isEmpty());
    }

    [Fact]
    public void ComputeMissingSplitsAPartlyOwnedDeck()
    {
        var coll = new CardCollection();
        coll.setRegularQty(1010, 1);
        coll.setFoilQty(1022, 1);
        coll.setRegularQty(1012, 5);
        var deck = new Deck();
        deck.main().addCard(data.Find(1010), 4);
        deck.main().addCard(data.Find(1012), 2);
        deck.sb().addCard(data.Find(1012), 4);

        Deck missing = new Deck(), remaining = new Deck();
        // Every printing counts as owned: one regular 1010 and one foil 1022 make 2 of the 4
        // wolves. Ember Rain fills the main deck's 2 first, so the sideboard gets 3 of its 4 and 1
        // is missing.
        dbcrosswin.computeMissing(coll, data.Db, deck, missing, remaining);
        Assert.Equal(2, remaining.main().cardQty("Thornback Wolf"));
        Assert.Equal(2, missing.main().cardQty("Thornback Wolf"));
        Assert.Equal(2, remaining.main().cardQty("Ember Rain"));
        Assert.Equal(3, remaining.sb().cardQty("Ember Rain"));
        Assert.Equal(1, missing.sb().cardQty("Ember Rain"));
    }

    [Fact]
    public void TotalQtyForNameCountsEveryPrinting()
    {
        var coll = new CardCollection();
        coll.setRegularQty(1010, 2);
        coll.setFoilQty(1022, 1);
        coll.setRegularQty(1005, 9);
        // Sums regular and foil copies of every printing of the name: 2 + 1 = 3. The Forests don't
        // count.
        Assert.Equal(3, dbcrosswin.totalQtyForName(coll, data.Db, "Thornback Wolf"));
        Assert.Equal(0, dbcrosswin.totalQtyForName(coll, data.Db, "Ember Rain"));

        var deck = new Deck();
        deck.main().addCard(data.Find(1010), 2);
        deck.sb().addCard(data.Find(1012), 1);
        // addDeck adds main and sideboard cards as regular copies: 2 + 2 = 4 for 1010, and 1 for
        // 1012.
        dbcrosswin.addDeck(coll, deck);
        Assert.Equal(4, coll.item(1010).regularQty);
        Assert.Equal(1, coll.item(1012).regularQty);
    }
}
