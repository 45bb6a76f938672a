// The module functions and constants of the core (com.ixmedor.dbcrosswin).
#pragma once
#include "Common.h"

namespace Decked {

class CardPriceSource;
class CardPriceSourceManager;
class CardCollection;
class CardDatabase;
class Deck;
class SearchCardResults;
class DbSystem;
class CollectionReport;
class Searcher;
class SearchOptionCategory;
class SearchOptionSection;
class SearchOptionRow;
class SearchOptionsState;
class SearchCardParams;
class CardExpansionList;
struct DbDir;
struct ImportDbDirResult;
struct DbDirUpdateInfo;

string formatCents(const CardPriceSource* source, int cents);
bool parsePricingJson(const string& src, const string& iconBasePath, CardPriceSourceManager& dest);
void computeMissing(CardCollection& coll, CardDatabase& db, Deck& original, Deck& missing, Deck& remaining);
int totalQtyForName(CardCollection* coll, CardDatabase* db, const char* cardname);
int totalQtyForSearch(const CardCollection& coll, const SearchCardResults& results);
string exportToCsv(CardCollection* coll, DbSystem* db, CardPriceSource* priceSource);
void addDeck(CardCollection& coll, Deck& deck);
CollectionReport priceDeck(Deck& deck, DbSystem* db, CardPriceSource* priceSource, CardCollection* coll);
string buyDeckUrl(CardPriceSource* priceSource, Deck* deck);
SearchCardResults* fetchNext(Searcher& searcher, CardDatabase& db);
int getTotalCount(Searcher& searcher);
bool hasNext(Searcher& searcher);
void addNext(Searcher& searcher, const SearchCardResults& res);
int getMvid(Searcher& searcher, int row);
string getSearchText(const string& cat, const vector<string>& state);
string getText(SearchOptionCategory& cat, const SearchOptionsState&);
int getSelectedRow(SearchOptionSection& sect, const SearchOptionsState&);
void apply(SearchOptionsState&, const SearchOptionRow& row, bool set);
bool isApplied(const SearchOptionsState&, const SearchOptionRow& row);
bool isSearchingColl(const SearchOptionsState&);
bool isSearchingCollFoils(const SearchOptionsState&);
void searchCollQty(SearchOptionsState& state);
bool isExpansionCategory(const char* cat);
bool isSingleChoiceCategory(const char* cat);
void apply(SearchCardParams&, const SearchOptionsState& state, CardCollection* coll);
string serialize(const SearchOptionsState& state);
void deserialize(SearchOptionsState& state, const string& inputs);
string getSetIconPath(const char* basePath, CardExpansionList* expList, const char* exp);
string getSetIconPath(const char* basePath, CardExpansionList* expList, const char* exp, const char* rarity);
void log(int loglevel, const char* msg);

#define SORT_BY_CMC 0
#define SORT_BY_NAME 1
#define SORT_BY_COLOR 2
#define SORT_BY_NUMBER 3
#define HIDE_CONTENT 0
#define SHOW_CONTENT 1
#define SEARCH_PARAM_EXPANSION "expansion"
#define SEARCH_PARAM_RARITY "rarity"
#define SEARCH_PARAM_FORMAT "format"
#define SEARCH_PARAM_COLOR "color"
#define SEARCH_PARAM_COLORID "colorid"
#define SEARCH_PARAM_PRODCOLOR "prodcolor"
#define SEARCH_PARAM_POWER "power"
#define SEARCH_PARAM_TOUGHNESS "toughness"
#define SEARCH_PARAM_CMC "cmc"
#define SEARCH_PARAM_CARDTYPE "cardtype"
#define LOGLEVEL_DEBUG 0
#define LOGLEVEL_INFO 1
#define LOGLEVEL_WARN 2
#define LOGLEVEL_ERROR 3

void register_file_logger(const char* filename);
void logInfo(const string& msg);
string boolToString(bool b);
string intToString(int i);
int stringToInt(const string& s, int def);
void serializePropertyFile(const map<string, string>& data, string& dest);
bool deserializePropertyFile(const string& src, map<string, string>& dest);
string lower(const string& str);
bool isint(const string& str);
string tolowerc(const char* s);
string trim(const string& s);
bool startsWith(const string& s, const string& check);
string slugify(const string& s);
vector<string> split(const string& s, char delim);
string escapeUrl(const string& s);
string readFile(const char* file);
long long ticksNow();
string md5(const unsigned char* loadmem_bytes, int len);
string md5File(const char* path);
string unzip(const char* path, const char* dest);
DbDir findDbDir(const char* path);
string importDbDir(const char* basePath, const char* srcZip, const char* md5);
ImportDbDirResult importDbDir2(const char* basePath, const char* srcZip, const char* md5);
string getArtBaseUrl();
string getOrbBaseUrl();
string getUpdateUrl();
string getBetaUpdateUrl();
string getContactUrl();
string getFaqUrl();
string getCardDatabasePath(const char* dbdirPath);
string getSetListPath(const char* dbdirPath);
string getSetIconPath(const char* dbdirPath, const char* icon);
string getManaSymbolPath(const char* dbdirPath, const char* mana);
DbDirUpdateInfo parseUpdateInfo(const char* data);

#ifndef SWIG
// Downloads url through the host's registered fetch callback; false when none is registered or
// the download failed.
bool fetchUrl(const string& url, string& body);
// Backslash escapes for newlines, tabs and backslashes, so a text fits on one line of a field.
string escapeText(const string& s);
string unescapeText(const string& s);
#endif
}

#ifndef SWIG
// Plain exports that the host program imports itself.
#ifdef _WIN32
#define DBX_EXPORT __declspec(dllexport)
#define DBX_CALL __stdcall
#else
#define DBX_EXPORT __attribute__((visibility("default")))
#define DBX_CALL
#endif
extern "C" {
typedef int(DBX_CALL* FetchUrlFn)(const char* url, void* networkData);
typedef void(DBX_CALL* LoggerFn)(int level, const char* msg);
DBX_EXPORT void register_fetch_url(FetchUrlFn cb);
DBX_EXPORT void alloc_network_data(void* data, const unsigned char* src, int len);
DBX_EXPORT void register_logger(LoggerFn cb);
}
#endif
