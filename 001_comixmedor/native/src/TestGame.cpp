#include "TestGame.h"
#include "Api.h"

namespace Decked {

static const char* kGameWork = "the practice game (the deck analysis work)";

TestGameCard::TestGameCard() {}
TestGameCard::TestGameCard(int aid, const Card& c) : mId(aid), mCard(c) {}
int TestGameCard::cardId() const { return mId; }
Card& TestGameCard::card() { return mCard; }
TestGameLoc TestGameCard::loc() const { return mLoc; }

TestGameUpdateRec::TestGameUpdateRec() : mLoc(0) {}
TestGameUpdateRec::TestGameUpdateRec(int loc) : mLoc(loc) {}
bool TestGameUpdateRec::hasUpdate(TestGameLoc loc) const { return (mLoc & loc) != 0; }

TestGameState::TestGameState() {}
void TestGameState::init(const Deck&) { notYet(kGameWork); }
bool TestGameState::isMulligan() const { notYet(kGameWork); }
int TestGameState::getLife() const { return mLife; }
void TestGameState::setLife(int l) { mLife = l; }
int TestGameState::getTurn() const { return mTurn; }
void TestGameState::nextTurn() { notYet(kGameWork); }
TestGameCard* TestGameState::getCard(int cardid) {
  return cardid >= 1 && cardid <= (int)mCards.size() ? &mCards[cardid - 1] : nullptr;
}
TestGameUpdateRec TestGameState::redraw() { notYet(kGameWork); }
TestGameUpdateRec TestGameState::mulligan() { notYet(kGameWork); }
TestGameUpdateRec TestGameState::shuffleDeck() { notYet(kGameWork); }
int TestGameState::cardCount(TestGameLoc) const { notYet(kGameWork); }
TestGameCard* TestGameState::cardAt(TestGameLoc, int) { notYet(kGameWork); }
TestGameUpdateRec TestGameState::moveCard(int, TestGameLoc, int) { notYet(kGameWork); }
TestGameUpdateRec TestGameState::drawCard() { notYet(kGameWork); }

}
