#include "CardDatabase.h"
#include "Api.h"
#include "Search.h"

#include <sqlite3.h>

namespace Decked {

static const char* kDbWork = "the card database (the card database work)";

CardDatabase::CardDatabase() {}
CardDatabase::~CardDatabase() {
  if (mDb && mOwned) sqlite3_close(mDb);
}
Card CardDatabase::findCard_v2(int) { notYet(kDbWork); }
bool CardDatabase::open(const char*) { notYet(kDbWork); }
bool CardDatabase::openReadWrite(const char*) { notYet(kDbWork); }
void CardDatabase::openPtr(sqlite3* db) {
  mDb = db;
  mOwned = false;
}
bool CardDatabase::findCard(int, Card&) { notYet(kDbWork); }
SearchCardResults CardDatabase::findAllByName(const char*) { notYet(kDbWork); }
bool CardDatabase::findCardByName(const char*, Card&) { notYet(kDbWork); }
bool CardDatabase::findCardLikeName(const char*, Card&) { notYet(kDbWork); }
bool CardDatabase::findCardByNameAndSet(const char*, const char*, Card&) { notYet(kDbWork); }
void CardDatabase::searchCards(SearchCardParams&, SearchCardResults&) { notYet("card search (the card search work)"); }
bool CardDatabase::loadCardProdMana(int, CardProdMana&) { notYet(kDbWork); }
sqlite3* CardDatabase::dbptr() { return mDb; }
bool CardDatabase::getCardDraftRec(int, CardDraftRec&) { notYet(kDbWork); }

int totalQtyForName(CardCollection*, CardDatabase*, const char*) { notYet("collections (the collections and deck files work)"); }
void computeMissing(CardCollection&, CardDatabase&, const Deck&, Deck&, Deck&) {
  notYet("collections (the collections and deck files work)");
}
void addDeck(CardCollection&, Deck&) { notYet("collections (the collections and deck files work)"); }

}
