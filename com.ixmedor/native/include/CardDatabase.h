// The card database, on SQLite.
#pragma once
#include "Card.h"

#ifndef SWIG
struct sqlite3;
#endif

namespace Decked {

class SearchCardParams;
class SearchCardResults;
#ifndef SWIG
struct SqlArg;
#endif

class CardDatabase {
public:
  CardDatabase();
  ~CardDatabase();
  Card findCard_v2(int mvid);
  bool open(const char* filename);
  bool openReadWrite(const char* filename);
  void openPtr(sqlite3* db);
  bool findCard(int mvid, Card& res);
  SearchCardResults findAllByName(const char* name);
  bool findCardByName(const char* name, Card& res);
  bool findCardLikeName(const char* name, Card& res);
  bool findCardByNameAndSet(const char* name, const char* set, Card& res);
  void searchCards(SearchCardParams& params, SearchCardResults& results);
  bool loadCardProdMana(int mvid, CardProdMana& mana);
  sqlite3* dbptr();
  bool getCardDraftRec(int mvid, CardDraftRec& rec);
#ifndef SWIG
  CardDatabase(const CardDatabase&) = delete;
  CardDatabase& operator=(const CardDatabase&) = delete;
  // The folder of mana symbol icons, given to each card found (set by DbSystem).
  string mDbDir;
private:
  sqlite3* mDb = nullptr;
  bool mOwned = false;
  std::recursive_mutex mMutex;
  bool openFlags(const char* filename, int flags);
  bool findOne(const char* where, const vector<SqlArg>& args, Card& res);
#endif
};

}
