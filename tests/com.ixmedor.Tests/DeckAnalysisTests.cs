/*
 * Exercises deck analysis against one CardData fixture shared by the class: the land calculator's
 * guess, colour split and apply step, draw odds for a mana source, per-property card totals, and a
 * practice game's zones through draw, mulligan, move and redraw. Each test builds its own Deck
 * from card ids found in the fixture, so the tests share no mutable state beyond that fixture.
 */
using com.ixmedor;
using Xunit;

namespace com.ixmedor.Tests;

public class DeckAnalysisTests : IClassFixture<CardData>
{
    private readonly CardData data;

    public DeckAnalysisTests(CardData data)
    {
        this.data = data;
    }

    [Fact]
    public void LandsAddedInProportionToColouredSymbolsAndApplied()
    {
        var deck = new Deck();
        // Coloured symbols here total 8: 4 green from these four cards, 2 green from the next line
        // and 2 red from 1012. That gives a 6:2 split.
        deck.main().addCard(data.Find(1010), 4);   // {2}{G}
        deck.main().addCard(data.Find(1017), 2);   // {1}{G}
        deck.main().addCard(data.Find(1012), 1);   // {2}{R}{R}
        deck.main().addCard(data.Find(1001), 3);   // basic lands to replace

        var calc = new AddLandsCalculator();
        Assert.Equal(42.5, calc.guessSettings(deck));
        Assert.True(calc.isReplaceBasic());
        calc.calculate(data.Db, deck, 50);
        // getLand fills the Card passed to it, so each index gets a fresh Card before its name and
        // quantity are read.
        var lands = Enumerable.Range(0, calc.getLandCount()).Select(i =>
        {
            var c = new Card();
            calc.getLand(i, c);
            return (c.name(), c.qty());
        }).ToList();
        // Seven lands split 6:2 by symbols: 7 × 6/8 = 5.25 gives 5 Forests and 7 × 2/8 = 1.75
        // gives 2 Mountains.
        Assert.Equal(new[] { ("Mountain", 2), ("Forest", 5) }, lands);
        Assert.StartsWith("Add 7 basic lands", calc.getHeading());

        calc.apply(deck);
        Assert.Equal(0, deck.main().cardQty("Plains"));
        Assert.Equal(5, deck.main().cardQty("Forest"));
        // Ten main cards, less the 3 replaced basics, plus the 7 added lands gives 14.
        Assert.Equal(14, deck.main().totalQty());
    }

    [Fact]
    public void DrawOddsOfAKnownDeck()
    {
        var deck = new Deck();
        deck.main().addCard(data.Find(1005), 10);  // Forest: G
        deck.main().addCard(data.Find(1010), 10);  // no mana
        var target = new CardProdMana();
        Assert.True(data.Db.loadCardProdMana(1005, target));
        var stats = new ManaDrawStats();
        stats.setupDeck(deck, target, 1, 3);
        // One green source in 2 cards of 20, 10 of them Forests: 1 - C(10,2)/C(20,2).
        Assert.Equal(100.0 * (1 - 45.0 / 190.0), stats.pctForDraw(2), 6);
        // One card drawn from 20, with 10 of them sources, is 10/20 = 50%.
        Assert.Equal(50.0, stats.pctForDraw(1), 6);
        Assert.Equal(0.0, stats.pctForDraw(9));
    }

    [Fact]
    public void TotalsByProperty()
    {
        var totals = new CardTotals();
        totals.add(data.Find(1010), 4);
        totals.add(data.Find(1015), 1);
        totals.add(data.Find(1005), 10);
        Assert.Equal(15, totals.sumTotal());
        Assert.Equal(4, totals.total("type", "Creature"));
        Assert.Equal(10, totals.total("type", "Land"));
        Assert.Equal(1, totals.total("color", "U"));
        Assert.Equal(10, totals.total("color", "C"));
        totals.reset();
        Assert.Equal(0, totals.total("type", "Creature"));
    }

    [Fact]
    public void PracticeGameHandDrawMulliganAndMove()
    {
        var deck = new Deck();
        deck.main().addCard(data.Find(1010), 4);
        deck.main().addCard(data.Find(1005), 16);
        var game = new TestGameState();
        game.init(deck);
        // Twenty cards deal a 7-card hand and leave 13 in the deck.
        Assert.Equal(7, game.cardCount(TestGameLoc.TEST_GAME_LOC_HAND));
        Assert.Equal(13, game.cardCount(TestGameLoc.TEST_GAME_LOC_DECK));
        Assert.Equal(20, game.getLife());
        Assert.False(game.isMulligan());

        // The returned record lists the zones a change touched: a draw moves a card from deck to
        // hand and leaves the battlefield alone.
        TestGameUpdateRec drawn = game.drawCard();
        Assert.True(drawn.hasUpdate(TestGameLoc.TEST_GAME_LOC_HAND) && drawn.hasUpdate(TestGameLoc.TEST_GAME_LOC_DECK));
        Assert.False(drawn.hasUpdate(TestGameLoc.TEST_GAME_LOC_BATTLEFIELD));
        Assert.Equal(8, game.cardCount(TestGameLoc.TEST_GAME_LOC_HAND));

        // Mulligans take the hand to 6 and then 5, whatever was held before; the 8 held after the
        // draw does not carry into the count.
        game.mulligan();
        Assert.True(game.isMulligan());
        Assert.Equal(6, game.cardCount(TestGameLoc.TEST_GAME_LOC_HAND));
        game.mulligan();
        Assert.Equal(5, game.cardCount(TestGameLoc.TEST_GAME_LOC_HAND));

        TestGameCard card = game.cardAt(TestGameLoc.TEST_GAME_LOC_HAND, 0);
        int id = card.cardId();
        // Moving the first hand card by its id touches only hand and battlefield, and takes the
        // hand from 5 to 4.
        TestGameUpdateRec moved = game.moveCard(id, TestGameLoc.TEST_GAME_LOC_BATTLEFIELD, 0);
        Assert.True(moved.hasUpdate(TestGameLoc.TEST_GAME_LOC_HAND) && moved.hasUpdate(TestGameLoc.TEST_GAME_LOC_BATTLEFIELD));
        Assert.False(moved.hasUpdate(TestGameLoc.TEST_GAME_LOC_DECK));
        Assert.Equal(4, game.cardCount(TestGameLoc.TEST_GAME_LOC_HAND));
        Assert.Equal(TestGameLoc.TEST_GAME_LOC_BATTLEFIELD, game.getCard(id).loc());
        Assert.Equal(id, game.cardAt(TestGameLoc.TEST_GAME_LOC_BATTLEFIELD, 0).cardId());

        // redraw starts over with a new 7-card hand and an empty battlefield.
        game.redraw();
        Assert.Equal(7, game.cardCount(TestGameLoc.TEST_GAME_LOC_HAND));
        Assert.Equal(0, game.cardCount(TestGameLoc.TEST_GAME_LOC_BATTLEFIELD));
    }
}
