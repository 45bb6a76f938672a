#include "TestGame.h"
#include "Api.h"

#include <algorithm>
#include <random>

namespace Decked {

TestGameCard::TestGameCard() {}
TestGameCard::TestGameCard(int aid, const Card& c) : mId(aid), mCard(c) {}
int TestGameCard::cardId() const { return mId; }
Card& TestGameCard::card() { return mCard; }
TestGameLoc TestGameCard::loc() const { return mLoc; }

TestGameUpdateRec::TestGameUpdateRec() : mLoc(0) {}
TestGameUpdateRec::TestGameUpdateRec(int loc) : mLoc(loc) {}
bool TestGameUpdateRec::hasUpdate(TestGameLoc loc) const { return (mLoc & loc) != 0; }

namespace {
const int kAllZones = TEST_GAME_LOC_HAND | TEST_GAME_LOC_BATTLEFIELD | TEST_GAME_LOC_GRAVEYARD | TEST_GAME_LOC_DECK;
}

TestGameState::TestGameState() {}

// Every copy of the main part goes into the library, shuffled, and a hand of seven is drawn.
void TestGameState::init(const Deck& deck) {
  mCards.clear();
  for (const auto& kv : deck.main().mCards)
    for (int i = 0; i < kv.second.qty(); ++i) {
      TestGameCard c((int)mCards.size() + 1, kv.second);
      c.mCard.setQty(1);
      mCards.push_back(c);
    }
  redraw();
}

bool TestGameState::isMulligan() const { return mHandSize < 7; }
int TestGameState::getLife() const { return mLife; }
void TestGameState::setLife(int l) { mLife = l; }
int TestGameState::getTurn() const { return mTurn; }

void TestGameState::nextTurn() {
  ++mTurn;
  drawCard();
}

TestGameCard* TestGameState::getCard(int cardid) {
  return cardid >= 1 && cardid <= (int)mCards.size() ? &mCards[cardid - 1] : nullptr;
}

// Every card back into the library, shuffled, and a hand of handSize drawn.
TestGameUpdateRec TestGameState::deal(int handSize) {
  mHandSize = handSize;
  mZones.clear();
  for (TestGameCard& c : mCards) {
    c.mLoc = TEST_GAME_LOC_DECK;
    mZones[TEST_GAME_LOC_DECK].push_back(c.mId);
  }
  shuffleDeck();
  for (int i = 0; i < handSize; ++i) drawCard();
  return TestGameUpdateRec(kAllZones);
}

TestGameUpdateRec TestGameState::redraw() {
  mLife = 20;
  mTurn = 1;
  return deal(7);
}

// The cards go back and a hand of one card fewer is drawn.
TestGameUpdateRec TestGameState::mulligan() { return deal(std::max(0, mHandSize - 1)); }

TestGameUpdateRec TestGameState::shuffleDeck() {
  vector<int>& lib = mZones[TEST_GAME_LOC_DECK];
  static std::mt19937 rng{std::random_device{}()};
  std::shuffle(lib.begin(), lib.end(), rng);
  return TestGameUpdateRec(TEST_GAME_LOC_DECK);
}

int TestGameState::cardCount(TestGameLoc loc) const {
  auto it = mZones.find(loc);
  return it == mZones.end() ? 0 : (int)it->second.size();
}

// Index 0 of the library is its top.
TestGameCard* TestGameState::cardAt(TestGameLoc loc, int idx) {
  auto it = mZones.find(loc);
  if (it == mZones.end() || idx < 0 || idx >= (int)it->second.size()) return nullptr;
  return getCard(it->second[idx]);
}

// Moves a card to a zone at an index (past the end, or negative, puts it last).
TestGameUpdateRec TestGameState::moveCard(int cardid, TestGameLoc dest, int destIdx) {
  TestGameCard* c = getCard(cardid);
  if (!c) return TestGameUpdateRec();
  vector<int>& from = mZones[c->mLoc];
  from.erase(std::find(from.begin(), from.end(), cardid));
  vector<int>& to = mZones[dest];
  to.insert(destIdx < 0 || destIdx > (int)to.size() ? to.end() : to.begin() + destIdx, cardid);
  TestGameUpdateRec rec(c->mLoc | dest);
  c->mLoc = dest;
  return rec;
}

TestGameUpdateRec TestGameState::drawCard() {
  if (cardCount(TEST_GAME_LOC_DECK) == 0) return TestGameUpdateRec();
  return moveCard(mZones[TEST_GAME_LOC_DECK].front(), TEST_GAME_LOC_HAND, -1);
}

}
