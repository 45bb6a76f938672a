#include "CardDatabase.h"
#include "Api.h"
#include "Search.h"

#include <sqlite3.h>

namespace Decked {

namespace {
const char* kCardColumns =
    "c.mvid, c.name, c.setcode, c.number, c.rarity, c.type, c.power, c.toughness, c.manacost, c.cmc, "
    "c.colors, c.colorid, c.text, c.layout, c.othermvid, c.side, c.legal, c.content, c.draft, c.moneyrare, "
    "c.prodmana, c.thumb, c.thumbmd5, c.art, c.artmd5, c.reverse, c.reversemd5, s.title";

string text(sqlite3_stmt* st, int col) {
  const unsigned char* t = sqlite3_column_text(st, col);
  return t ? reinterpret_cast<const char*>(t) : "";
}

// A prepared statement with its values bound as parameters, finalized when it goes.
struct Statement {
  sqlite3_stmt* st = nullptr;
  Statement(sqlite3* db, const string& sql, const vector<string>& args) {
    if (!db) throw std::runtime_error("the card database is not open");
    if (sqlite3_prepare_v2(db, sql.c_str(), -1, &st, nullptr) != SQLITE_OK)
      throw std::runtime_error(string("card database: ") + sqlite3_errmsg(db));
    for (size_t i = 0; i < args.size(); ++i)
      sqlite3_bind_text(st, (int)i + 1, args[i].c_str(), -1, SQLITE_TRANSIENT);
  }
  ~Statement() { sqlite3_finalize(st); }
  bool step() { return sqlite3_step(st) == SQLITE_ROW; }
};
}

CardDatabase::CardDatabase() {}

CardDatabase::~CardDatabase() {
  if (mDb && mOwned) sqlite3_close(mDb);
}

bool CardDatabase::openFlags(const char* filename, int flags) {
  std::lock_guard<std::recursive_mutex> lock(mMutex);
  if (mDb && mOwned) sqlite3_close(mDb);
  mDb = nullptr;
  sqlite3* db = nullptr;
  if (sqlite3_open_v2(filename ? filename : "", &db, flags | SQLITE_OPEN_FULLMUTEX, nullptr) != SQLITE_OK ||
      sqlite3_exec(db, "SELECT 1 FROM cards LIMIT 1", nullptr, nullptr, nullptr) != SQLITE_OK) {
    sqlite3_close(db);
    return false;
  }
  mDb = db;
  mOwned = true;
  return true;
}

bool CardDatabase::open(const char* filename) { return openFlags(filename, SQLITE_OPEN_READONLY); }
bool CardDatabase::openReadWrite(const char* filename) { return openFlags(filename, SQLITE_OPEN_READWRITE); }

void CardDatabase::openPtr(sqlite3* db) {
  std::lock_guard<std::recursive_mutex> lock(mMutex);
  if (mDb && mOwned) sqlite3_close(mDb);
  mDb = db;
  mOwned = false;
}

sqlite3* CardDatabase::dbptr() { return mDb; }

// Fills res from the first card row that the condition selects; its quantity stays.
bool CardDatabase::findOne(const char* where, const vector<string>& args, Card& res) {
  std::lock_guard<std::recursive_mutex> lock(mMutex);
  Statement q(mDb, string("SELECT ") + kCardColumns + " FROM cards c LEFT JOIN sets s ON s.code = c.setcode WHERE " + where,
              args);
  if (!q.step()) return false;
  sqlite3_stmt* st = q.st;
  Card::Row& r = res.row;
  r.mvid = sqlite3_column_int(st, 0);
  r.name = text(st, 1);
  r.expansion = text(st, 2);
  r.number = text(st, 3);
  r.rarity = text(st, 4);
  r.type = text(st, 5);
  r.power = text(st, 6);
  r.toughness = text(st, 7);
  r.manaCost = text(st, 8);
  r.cmc = sqlite3_column_int(st, 9);
  r.colors = text(st, 10);
  r.colorId = text(st, 11);
  r.text = text(st, 12);
  r.layout = text(st, 13);
  r.otherMvid = sqlite3_column_int(st, 14);
  r.side = text(st, 15);
  r.legal = text(st, 16);
  r.contentWarning = sqlite3_column_int(st, 17) != 0;
  r.draftRating = sqlite3_column_int(st, 18);
  r.moneyRare = sqlite3_column_int(st, 19) != 0;
  r.prodMana = text(st, 20);
  res.thumb = FileInfo{text(st, 21), text(st, 22)};
  res.art = FileInfo{text(st, 23), text(st, 24)};
  res.reverse = FileInfo{text(st, 25), text(st, 26)};
  res.setTitle = text(st, 27);
  res.gathererUrl = "";
  res.mManaSymbols.clear();
  ManaSymbols syms(r.manaCost.c_str());
  for (int i = 0; i < syms.count(); ++i)
    res.addManaSymbolPath(syms.get(i), mDbDir.empty() ? "" : getManaSymbolPath(mDbDir.c_str(), syms.get(i).c_str()));
  return true;
}

bool CardDatabase::findCard(int mvid, Card& res) { return findOne("c.mvid = ?", {std::to_string(mvid)}, res); }

Card CardDatabase::findCard_v2(int mvid) {
  Card c;
  findCard(mvid, c);
  return c;
}

// Of several printings of a name, the newest.
bool CardDatabase::findCardByName(const char* name, Card& res) {
  return findOne("c.name = ? COLLATE NOCASE ORDER BY c.mvid DESC LIMIT 1", {name ? name : ""}, res);
}

bool CardDatabase::findCardLikeName(const char* name, Card& res) {
  return findOne("c.name LIKE ? ORDER BY length(c.name), c.mvid DESC LIMIT 1", {string("%") + (name ? name : "") + "%"}, res);
}

bool CardDatabase::findCardByNameAndSet(const char* name, const char* set, Card& res) {
  return findOne("c.name = ? COLLATE NOCASE AND c.setcode = ? COLLATE NOCASE LIMIT 1", {name ? name : "", set ? set : ""},
                 res);
}

SearchCardResults CardDatabase::findAllByName(const char* name) {
  std::lock_guard<std::recursive_mutex> lock(mMutex);
  SearchCardResults res;
  Statement q(mDb, "SELECT mvid FROM cards WHERE name = ? COLLATE NOCASE ORDER BY mvid", {name ? name : ""});
  while (q.step()) res.addMvid(sqlite3_column_int(q.st, 0));
  return res;
}

// The letters of the produced mana, by ManaType: U W G R B, C colourless, A any colour.
bool CardDatabase::loadCardProdMana(int mvid, CardProdMana& mana) {
  Card c;
  if (!findCard(mvid, c)) return false;
  static const string order = "UWGRBCA";
  bool any = false;
  for (int& m : mana.mana) m = 0;
  for (char l : c.row.prodMana) {
    size_t t = order.find(l);
    if (t != string::npos) {
      mana.mana[t] = 1;
      any = true;
    }
  }
  return any;
}

bool CardDatabase::getCardDraftRec(int mvid, CardDraftRec& rec) {
  std::lock_guard<std::recursive_mutex> lock(mMutex);
  Statement q(mDb, "SELECT rating, author, writeup FROM draft WHERE mvid = ?", {std::to_string(mvid)});
  if (!q.step()) return false;
  rec.rating = sqlite3_column_int(q.st, 0);
  rec.author = text(q.st, 1);
  rec.writeup = text(q.st, 2);
  return true;
}

void CardDatabase::searchCards(SearchCardParams&, SearchCardResults&) { notYet("card search (the card search work)"); }

}
