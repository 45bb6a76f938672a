#include "CardDatabase.h"
#include "Api.h"
#include "Collection.h"
#include "Search.h"

#include <algorithm>

#include <sqlite3.h>

namespace Decked {

// A value bound to a statement: a text or a number.
struct SqlArg {
  string text;
  bool isNumber = false;
  long long number = 0;
  SqlArg(const string& s) : text(s) {}
  SqlArg(const char* s) : text(s) {}
  SqlArg(long long n) : isNumber(true), number(n) {}
  SqlArg(int n) : isNumber(true), number(n) {}
};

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
  Statement(sqlite3* db, const string& sql, const vector<SqlArg>& args) {
    if (!db) throw std::runtime_error("the card database is not open");
    if (sqlite3_prepare_v2(db, sql.c_str(), -1, &st, nullptr) != SQLITE_OK)
      throw std::runtime_error(string("card database: ") + sqlite3_errmsg(db));
    for (size_t i = 0; i < args.size(); ++i) {
      if (args[i].isNumber) sqlite3_bind_int64(st, (int)i + 1, args[i].number);
      else sqlite3_bind_text(st, (int)i + 1, args[i].text.c_str(), -1, SQLITE_TRANSIENT);
    }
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
bool CardDatabase::findOne(const char* where, const vector<SqlArg>& args, Card& res) {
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

bool CardDatabase::findCard(int mvid, Card& res) { return findOne("c.mvid = ?", {mvid}, res); }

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
  return findCard(mvid, c) && c.prodMana(mana);
}

bool CardDatabase::getCardDraftRec(int mvid, CardDraftRec& rec) {
  std::lock_guard<std::recursive_mutex> lock(mMutex);
  Statement q(mDb, "SELECT rating, author, writeup FROM draft WHERE mvid = ?", {mvid});
  if (!q.step()) return false;
  rec.rating = sqlite3_column_int(q.st, 0);
  rec.author = text(q.st, 1);
  rec.writeup = text(q.st, 2);
  return true;
}

namespace {
// The WHERE conditions of a search and their parameters.
struct Query {
  string where = "c.side <> 'night'";
  vector<SqlArg> args;
  void add(const string& cond) { where += " AND (" + cond + ")"; }
  // One condition per value, any of which may hold.
  void anyOf(const set<string>& values, const string& cond, int argsEach) {
    string ors;
    for (const string& v : values) {
      ors += (ors.empty() ? "" : " OR ") + cond;
      for (int i = 0; i < argsEach; ++i) args.push_back(v);
    }
    if (!ors.empty()) add(ors);
  }
  // A number column: "3" is that value, "7+" that value or more.
  void numbers(const set<string>& values, const string& col) {
    string ors;
    for (const string& v : values) {
      bool orMore = !v.empty() && v.back() == '+';
      ors += (ors.empty() ? "" : " OR ") +
             (orMore ? "(" + col + " GLOB '[0-9]*' AND CAST(" + col + " AS INTEGER) >= ?)" : "CAST(" + col + " AS TEXT) = ?");
      args.push_back(orMore ? SqlArg(stringToInt(v.substr(0, v.size() - 1), 0)) : SqlArg(v));
    }
    if (!ors.empty()) add(ors);
  }
  // Cards of the chosen colours only: no colour that is not chosen, and colourless ones only
  // when C is chosen.
  void colorsOnly(const set<string>& values, const string& col) {
    if (values.empty()) return;
    for (const char* l : {"W", "U", "B", "R", "G"})
      if (!values.count(l)) {
        add("instr(" + col + ", ?) = 0");
        args.push_back(l);
      }
    if (!values.count("C")) add(col + " <> ''");
  }
};
}

// One page of mvids; every value of the search is a parameter of its statement.
void CardDatabase::searchCards(SearchCardParams& params, SearchCardResults& results) {
  Query q;
  auto values = [&](const char* key) {
    auto it = params.mSearch.find(key);
    return it == params.mSearch.end() ? set<string>() : it->second;
  };
  if (!params.mExpansion.empty()) {
    q.add("c.setcode = ?");
    q.args.push_back(params.mExpansion);
  }
  q.anyOf(values(SEARCH_PARAM_EXPANSION), "c.setcode = ?", 1);
  q.anyOf(values(SEARCH_PARAM_RARITY), "c.rarity = ?", 1);
  q.anyOf(values(SEARCH_PARAM_FORMAT), "(',' || c.legal || ',') LIKE ('%,' || ? || ',%')", 1);
  q.anyOf(values(SEARCH_PARAM_CARDTYPE), "c.type LIKE ('%' || ? || '%')", 1);
  q.anyOf(values("layout"), "c.layout = ?", 1);
  q.colorsOnly(values(SEARCH_PARAM_COLOR), "c.colors");
  q.colorsOnly(values(SEARCH_PARAM_COLORID), "c.colorid");
  set<string> prod = values(SEARCH_PARAM_PRODCOLOR);
  if (!prod.empty()) prod.insert("A");
  q.anyOf(prod, "instr(c.prodmana, ?) > 0", 1);
  q.numbers(values(SEARCH_PARAM_POWER), "c.power");
  q.numbers(values(SEARCH_PARAM_TOUGHNESS), "c.toughness");
  q.numbers(values(SEARCH_PARAM_CMC), "c.cmc");
  vector<string> words = params.mTerms;
  if (!trim(params.mSearchText).empty()) words.push_back(trim(params.mSearchText));
  for (const string& w : words) {
    q.add("c.name LIKE ? OR c.type LIKE ? OR c.text LIKE ?");
    for (int i = 0; i < 3; ++i) q.args.push_back("%" + w + "%");
  }
  if (!params.mSearchName.empty()) {
    q.add("c.name LIKE ?");
    q.args.push_back("%" + params.mSearchName + "%");
  }
  if (!params.mWhere.empty()) q.add(params.mWhere);
  if (params.mContent == HIDE_CONTENT) q.add("c.content = 0");
  if (params.coll && params.searchColl != SEARCH_COLL_NA) {
    // The collection's mvids that the choice keeps, as one JSON array parameter.
    string ids;
    bool notIn = params.searchColl == SEARCH_COLL_NO_QTY || params.searchColl == SEARCH_COLL_NO_QTY_4;
    for (const auto& kv : params.coll->mItems) {
      int qty = params.searchColl == SEARCH_COLL_FOIL_QTY ? kv.second.foilQty : kv.second.totalQty();
      bool keep = (params.searchColl == SEARCH_COLL_QTY_4 || params.searchColl == SEARCH_COLL_NO_QTY_4) ? qty >= 4 : qty > 0;
      if (keep) ids += (ids.empty() ? "" : ",") + std::to_string(kv.first);
    }
    q.add(string("c.mvid ") + (notIn ? "NOT " : "") + "IN (SELECT value FROM json_each(?))");
    q.args.push_back("[" + ids + "]");
  }
  string order;
  switch (params.mSort) {
    case SORT_BY_CMC: order = "c.cmc, c.name"; break;
    case SORT_BY_COLOR:
      order = "CASE WHEN c.type LIKE '%Land%' THEN 8 WHEN length(c.colors) > 1 THEN 6 WHEN c.colors = '' THEN 7 "
              "ELSE instr('WUBRG', c.colors) END, c.name";
      break;
    case SORT_BY_NUMBER: order = "c.setcode, CAST(c.number AS INTEGER), c.number"; break;
    default: order = "c.name"; break;
  }
  // Unique: one row per name, its newest printing.
  string sql = params.mUnique
                   ? "SELECT MAX(c.mvid), c.name FROM cards c WHERE " + q.where + " GROUP BY c.name ORDER BY " + order + ", 1"
                   : "SELECT c.mvid, c.name FROM cards c WHERE " + q.where + " ORDER BY " + order + ", c.mvid";
  int limit = std::max(1, params.mLimit), page = std::max(0, params.mPage);
  sql += " LIMIT ? OFFSET ?";
  q.args.push_back(limit + 1);
  q.args.push_back((long long)page * limit);

  std::lock_guard<std::recursive_mutex> lock(mMutex);
  Statement st(mDb, sql, q.args);
  results.clear();
  while (st.step()) {
    if (results.count() == limit) {
      results.mHasNext = true;
      break;
    }
    results.addMvid(sqlite3_column_int(st.st, 0));
    if (params.mFetchName) results.addString(text(st.st, 1));
  }
  results.mHasPrev = page > 0;
}

}
