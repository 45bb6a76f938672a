// The practice game: a deck's library, hand, battlefield and graveyard.
#pragma once
#include "CardList.h"

namespace Decked {

class TestGameCard {
public:
  TestGameCard();
  TestGameCard(int aid, const Card& c);
  int cardId() const;
  Card& card();
  TestGameLoc loc() const;
#ifndef SWIG
  int mId = 0;
  Card mCard;
  TestGameLoc mLoc = TEST_GAME_LOC_DECK;
#endif
};

// The zones a move changed, as a mask of TestGameLoc bits.
class TestGameUpdateRec {
public:
  TestGameUpdateRec();
  TestGameUpdateRec(int loc);
  bool hasUpdate(TestGameLoc loc) const;
#ifndef SWIG
  int mLoc;
#endif
};

class TestGameState {
public:
  void init(const Deck& deck);
  bool isMulligan() const;
  int getLife() const;
  void setLife(int l);
  int getTurn() const;
  void nextTurn();
  TestGameCard* getCard(int cardid);
  TestGameUpdateRec redraw();
  TestGameUpdateRec mulligan();
  TestGameUpdateRec shuffleDeck();
  int cardCount(TestGameLoc loc) const;
  TestGameCard* cardAt(TestGameLoc loc, int idx);
  TestGameUpdateRec moveCard(int cardid, TestGameLoc dest, int destIdx);
  TestGameUpdateRec drawCard();
  TestGameState();
#ifndef SWIG
private:
  std::deque<TestGameCard> mCards;     // every card of the game, by id - 1
  map<int, vector<int>> mZones;        // TestGameLoc -> card ids in order
  int mLife = 20, mTurn = 1, mHandSize = 7;
  TestGameUpdateRec deal(int handSize);
#endif
};

}
