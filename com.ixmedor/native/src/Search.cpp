#include "Search.h"
#include "Api.h"
#include "CardDatabase.h"
#include "Collection.h"
#include "Expansions.h"

#include <climits>
#include <stdexcept>

namespace Decked {

static const char* kCollChoice = "coll";
static const char* kSortChoice = "sort";

SearchCardParams::SearchCardParams() : searchColl(SEARCH_COLL_NA), coll(nullptr), isUniqueSets(false), mSort(SORT_BY_NAME) {}
// The parameters as a property file; the collection itself is not part of it.
string SearchCardParams::serialize() const {
  map<string, string> p{{"where", mWhere},         {"expansion", mExpansion},
                        {"name", mSearchName},     {"text", mSearchText},
                        {"sort", std::to_string(mSort)}, {"content", std::to_string(mContent)},
                        {"limit", std::to_string(mLimit)}, {"page", std::to_string(mPage)},
                        {"unique", boolToString(mUnique)}, {"uniquesets", boolToString(isUniqueSets)},
                        {"fetchname", boolToString(mFetchName)}, {"coll", std::to_string(searchColl)}};
  for (size_t i = 0; i < mTerms.size(); ++i) p["term." + std::to_string(i)] = mTerms[i];
  for (const auto& kv : mSearch) {
    string values;
    for (const string& v : kv.second) values += (values.empty() ? "" : "\t") + v;
    p["search." + kv.first] = values;
  }
  string out;
  serializePropertyFile(p, out);
  return out;
}

void SearchCardParams::deserialize(const string& input) {
  map<string, string> p;
  if (!deserializePropertyFile(input, p)) throw std::runtime_error("search parameters cannot be read");
  SearchCardParams r;
  r.coll = coll;
  r.mWhere = p["where"];
  r.mExpansion = p["expansion"];
  r.mSearchName = p["name"];
  r.mSearchText = p["text"];
  r.mSort = stringToInt(p["sort"], SORT_BY_NAME);
  r.mContent = stringToInt(p["content"], HIDE_CONTENT);
  r.mLimit = stringToInt(p["limit"], r.mLimit);
  r.mPage = stringToInt(p["page"], 0);
  r.mUnique = p["unique"] != "false";
  r.isUniqueSets = p["uniquesets"] == "true";
  r.mFetchName = p["fetchname"] == "true";
  r.searchColl = (SearchCollEnum)stringToInt(p["coll"], SEARCH_COLL_NA);
  for (const auto& kv : p) {
    if (startsWith(kv.first, "term.")) r.mTerms.push_back(kv.second);
    if (startsWith(kv.first, "search."))
      for (const string& v : split(kv.second, '\t')) r.mSearch[kv.first.substr(7)].insert(v);
  }
  *this = r;
}
void SearchCardParams::setLimit(int alimit) { mLimit = alimit; }
void SearchCardParams::setFetchName(bool v) { mFetchName = v; }
void SearchCardParams::setWhereClause(const string& s) { mWhere = s; }
void SearchCardParams::addTerm(const string& term) { mTerms.push_back(term); }
void SearchCardParams::addSearch(const char* setname, const char* v) { mSearch[setname ? setname : ""].insert(v ? v : ""); }
bool SearchCardParams::isSearchSet(const char* setname, const char* v) const {
  auto it = mSearch.find(setname ? setname : "");
  return it != mSearch.end() && it->second.count(v ? v : "") > 0;
}
void SearchCardParams::setExpansion(const char* exp) { mExpansion = exp ? exp : ""; }
void SearchCardParams::sortByCmc() { mSort = SORT_BY_CMC; }
void SearchCardParams::sortByColor() { mSort = SORT_BY_COLOR; }
void SearchCardParams::sortByName() { mSort = SORT_BY_NAME; }
void SearchCardParams::sortByNumber() { mSort = SORT_BY_NUMBER; }
void SearchCardParams::hideContent() { mContent = HIDE_CONTENT; }
void SearchCardParams::showContent() { mContent = SHOW_CONTENT; }
void SearchCardParams::setUnique(bool v) { mUnique = v; }
void SearchCardParams::setSearchName(const char* s) { mSearchName = s ? s : ""; }
void SearchCardParams::setSearchText(const char* s) { mSearchText = s ? s : ""; }
void SearchCardParams::searchCollNa() { setSearchColl(nullptr, SEARCH_COLL_NA); }
void SearchCardParams::searchCollQty(CardCollection* c) { setSearchColl(c, SEARCH_COLL_QTY); }
void SearchCardParams::searchCollQty4(CardCollection* c) { setSearchColl(c, SEARCH_COLL_QTY_4); }
void SearchCardParams::searchCollNoQty(CardCollection* c) { setSearchColl(c, SEARCH_COLL_NO_QTY); }
void SearchCardParams::searchCollNoQty4(CardCollection* c) { setSearchColl(c, SEARCH_COLL_NO_QTY_4); }
void SearchCardParams::searchCollFoilQty(CardCollection* c) { setSearchColl(c, SEARCH_COLL_FOIL_QTY); }
void SearchCardParams::setSearchColl(CardCollection* c, SearchCollEnum searchType) {
  coll = c;
  searchColl = searchType;
}
int SearchCardParams::getPage() const { return mPage; }
void SearchCardParams::setPage(int page) { mPage = page; }

SearchCardResults::SearchCardResults() {}
void SearchCardResults::clear() {
  mMvids.clear();
  mStrings.clear();
  mHasNext = mHasPrev = false;
}
void SearchCardResults::addString(const string& s) { mStrings.push_back(s); }
void SearchCardResults::addMvid(int mvid) { mMvids.push_back(mvid); }
int SearchCardResults::getMvid(int i) const { return i >= 0 && i < (int)mMvids.size() ? mMvids[i] : 0; }
int SearchCardResults::count() const { return (int)mMvids.size(); }
int SearchCardResults::stringCount() const { return (int)mStrings.size(); }
string SearchCardResults::getString(int pos) const { return pos >= 0 && pos < (int)mStrings.size() ? mStrings[pos] : ""; }
bool SearchCardResults::hasNextPage() const { return mHasNext; }
bool SearchCardResults::hasPrevPage() const { return mHasPrev; }

SearchOptionRow::SearchOptionRow() {}
SearchOptionRow::SearchOptionRow(const char* id, const char* param)
    : mId(id ? id : ""), mTitle(mId), mParam(param ? param : ""), mValue(mId) {}
SearchOptionRow::SearchOptionRow(const char* id, const char* title, const char* param, const char* value)
    : mId(id ? id : ""), mTitle(title ? title : ""), mParam(param ? param : ""), mValue(value ? value : "") {}
string SearchOptionRow::getTitle() const { return mTitle; }
string SearchOptionRow::getId() const { return mId; }
string SearchOptionRow::getParam() const { return mParam; }
string SearchOptionRow::getValue() const { return mValue; }

SearchOptionSection::SearchOptionSection() {}
SearchOptionSection::SearchOptionSection(const char* id, const char* title) : mId(id ? id : ""), mTitle(title ? title : "") {}
string SearchOptionSection::getId() const { return mId; }
string SearchOptionSection::getTitle() const { return mTitle; }
int SearchOptionSection::getRowCount() const { return (int)mRows.size(); }
SearchOptionRow& SearchOptionSection::getRow(int idx) { return mRows.at(idx); }
SearchOptionRow& SearchOptionSection::getRowById(const char* id) {
  static SearchOptionRow none;
  for (SearchOptionRow& r : mRows)
    if (r.getId() == (id ? id : "")) return r;
  return none;
}

SearchOptionFilter::SearchOptionFilter() {}
void SearchOptionFilter::addRow(SearchOptionRow* row) { mRows.push_back(row); }
int SearchOptionFilter::getRowCount() const { return (int)mRows.size(); }
SearchOptionRow* SearchOptionFilter::getRow(int idx) { return idx >= 0 && idx < (int)mRows.size() ? mRows[idx] : nullptr; }

SearchOptionCategory::SearchOptionCategory() {}
SearchOptionCategory::SearchOptionCategory(const char* id, const char* title) : mId(id ? id : ""), mTitle(title ? title : "") {}
string SearchOptionCategory::getTitle() const { return mTitle; }
string SearchOptionCategory::getId() const { return mId; }
int SearchOptionCategory::getSectionCount() const { return (int)mSections.size(); }
SearchOptionSection& SearchOptionCategory::getSection(int idx) { return mSections.at(idx); }
SearchOptionSection& SearchOptionCategory::getSectionById(const char* id) {
  static SearchOptionSection none;
  for (SearchOptionSection& s : mSections)
    if (s.getId() == (id ? id : "")) return s;
  return none;
}

// The rows whose titles hold searchStr, whatever its case.
SearchOptionFilter SearchOptionCategory::filter(const char* searchStr) {
  string t = lower(searchStr ? searchStr : "");
  SearchOptionFilter f;
  for (SearchOptionSection& s : mSections)
    for (SearchOptionRow& r : s.mRows)
      if (lower(r.getTitle()).find(t) != string::npos) f.addRow(&r);
  return f;
}

SearchOptionChoiceItem::SearchOptionChoiceItem(int idx, const char* title) : mIdx(idx), mTitle(title ? title : "") {}
int SearchOptionChoiceItem::getIdx() const { return mIdx; }
string SearchOptionChoiceItem::getTitle() const { return mTitle; }

SearchOptionsState::SearchOptionsState() {}
map<string, set<string>>& SearchOptionsState::getSettings() { return mSettings; }
void SearchOptionsState::addSearch(const char* setname, const char* v) { mSettings[setname ? setname : ""].insert(v ? v : ""); }

void SearchOptionsState::removeSearch(const char* setname, const char* v) {
  auto it = mSettings.find(setname ? setname : "");
  if (it == mSettings.end()) return;
  it->second.erase(v ? v : "");
  if (it->second.empty()) mSettings.erase(it);
}

void SearchOptionsState::removeSearch(const char* setname) { mSettings.erase(setname ? setname : ""); }

bool SearchOptionsState::isSearchSet(const char* setname, const char* v) const {
  auto it = mSettings.find(setname ? setname : "");
  return it != mSettings.end() && it->second.count(v ? v : "") > 0;
}

// The values chosen as filters; the collection and sort choices are not counted.
int SearchOptionsState::selectedCount() const {
  int n = 0;
  for (const auto& kv : mSettings)
    if (!isSingleChoiceCategory(kv.first.c_str())) n += (int)kv.second.size();
  return n;
}

void SearchOptionsState::apply(const SearchOptionsState& other) { mSettings = other.mSettings; }

string SearchOptions::CollChoiceId() { return kCollChoice; }
string SearchOptions::SortChoiceId() { return kSortChoice; }
SearchOptions::SearchOptions() {}
void SearchOptions::setExpansionList(CardExpansionList* list) { mExpList = list; }

namespace {
struct RowDef { const char* id; const char* title; };
const RowDef kColors[] = {{"W", "White"}, {"U", "Blue"}, {"B", "Black"}, {"R", "Red"}, {"G", "Green"}, {"C", "Colorless"}};
const RowDef kNumbers[] = {{"0", "0"}, {"1", "1"}, {"2", "2"}, {"3", "3"}, {"4", "4"}, {"5", "5"}, {"6", "6"}, {"7+", "7 or more"}};
}

// Builds every category; a row's param and value are what choosing it puts in the search state.
void SearchOptions::init() {
  mCategories.clear();
  auto add = [this](const char* id, const char* title, const char* param, const RowDef* rows, size_t n) {
    mCategories.emplace_back(id, title);
    SearchOptionSection& sec = mCategories.back().mSections.emplace_back(id, title);
    for (size_t i = 0; i < n; ++i) sec.mRows.emplace_back(rows[i].id, rows[i].title, param, rows[i].id);
  };
  SearchOptionCategory& exps = mCategories.emplace_back("expansion", "Expansion");
  for (int b = 0; mExpList && b < mExpList->getBlockCount(); ++b) {
    CardBlock* block = mExpList->getBlock(b);
    SearchOptionSection& sec = exps.mSections.emplace_back(block->getTitle().c_str(), block->getTitle().c_str());
    for (int e = 0; e < block->getExpansionCount(); ++e) {
      CardExpansion* x = block->getExpansion(e);
      sec.mRows.emplace_back(x->getId().c_str(), x->getTitle().c_str(), SEARCH_PARAM_EXPANSION, x->getId().c_str());
    }
  }
  add("coloronly", "Color", SEARCH_PARAM_COLOR, kColors, 6);
  const RowDef prod[] = {{"W", "White"}, {"U", "Blue"}, {"B", "Black"}, {"R", "Red"}, {"G", "Green"}, {"C", "Colorless"}};
  add("prodcolor", "Produces", SEARCH_PARAM_PRODCOLOR, prod, 6);
  add("coloridonly", "Color identity", SEARCH_PARAM_COLORID, kColors, 6);
  const RowDef rarities[] = {{"C", "Common"}, {"U", "Uncommon"}, {"R", "Rare"}, {"M", "Mythic rare"}, {"L", "Basic land"}};
  add("rarity", "Rarity", SEARCH_PARAM_RARITY, rarities, 5);
  add("power", "Power", SEARCH_PARAM_POWER, kNumbers, 8);
  add("toughness", "Toughness", SEARCH_PARAM_TOUGHNESS, kNumbers, 8);
  add("cmc", "Cost", SEARCH_PARAM_CMC, kNumbers, 8);
  const RowDef types[] = {{"Creature", "Creature"}, {"Instant", "Instant"}, {"Sorcery", "Sorcery"},
                          {"Artifact", "Artifact"}, {"Enchantment", "Enchantment"}, {"Planeswalker", "Planeswalker"},
                          {"Land", "Land"}, {"Legendary", "Legendary"}};
  add("cardtype2", "Type", SEARCH_PARAM_CARDTYPE, types, 8);
  const RowDef layouts[] = {{"normal", "Normal"}, {"split", "Split"}, {"transform", "Double-faced"}};
  add("layouts", "Layout", "layout", layouts, 3);
  const RowDef formats[] = {{"standard", "Standard"}, {"pioneer", "Pioneer"}, {"historic", "Historic"}, {"modern", "Modern"},
                            {"extended", "Extended"}, {"legacy", "Legacy"}, {"pauper", "Pauper"}, {"edh", "Commander"}};
  add("games", "Format", SEARCH_PARAM_FORMAT, formats, 8);

  // The collection rows follow SearchCollEnum; the sort rows give the SORT_BY_* value, name first.
  mColl = SearchOptionSection(kCollChoice, "Collection");
  const RowDef colls[] = {{"0", "All cards"}, {"1", "Owned"}, {"2", "Not owned"}, {"3", "Owned foil"},
                          {"4", "Fewer than 4 owned"}, {"5", "4 or more owned"}};
  for (const RowDef& r : colls) mColl.mRows.emplace_back(r.id, r.title, kCollChoice, r.id);
  mSort = SearchOptionSection(kSortChoice, "Sort");
  const std::pair<int, const char*> sorts[] = {{SORT_BY_NAME, "Name"}, {SORT_BY_CMC, "Cost"}, {SORT_BY_COLOR, "Color"}, {SORT_BY_NUMBER, "Number"}};
  for (const auto& r : sorts) mSort.mRows.emplace_back(std::to_string(r.first).c_str(), r.second, kSortChoice, std::to_string(r.first).c_str());
}

SearchOptionCategory& SearchOptions::getCategory(const char* catid) {
  for (SearchOptionCategory& c : mCategories)
    if (c.getId() == (catid ? catid : "")) return c;
  return mEmpty;
}

SearchOptionSection& SearchOptions::getCollSection() { return mColl; }
SearchOptionSection& SearchOptions::getSortSection() { return mSort; }
SearchOptionCategory& SearchOptions::getlayouts() { return getCategory("layouts"); }
SearchOptionCategory& SearchOptions::getGames() { return getCategory("games"); }
SearchOptionCategory& SearchOptions::getExpansionCategory() { return getCategory("expansion"); }
SearchOptionCategory& SearchOptions::getColorCategory() { return getCategory("coloronly"); }
SearchOptionCategory& SearchOptions::getColorIDCategory() { return getCategory("coloridonly"); }
SearchOptionCategory& SearchOptions::getProducesColorCategory() { return getCategory("prodcolor"); }
SearchOptionCategory& SearchOptions::getCardTypeCategory() { return getCategory("cardtype2"); }
SearchOptionCategory& SearchOptions::getCmcCategory() { return getCategory("cmc"); }
SearchOptionCategory& SearchOptions::getPowerCategory() { return getCategory("power"); }
SearchOptionCategory& SearchOptions::getToughnessCategory() { return getCategory("toughness"); }

Searcher::Searcher(SearchOptionsState* state, const string& text, bool unique, CardCollection* c)
    : searchState(state), searchText(text), isUnique(unique), coll(c) {}
Searcher::~Searcher() {
  for (SearchCardResults* r : results) delete r;
}

bool isExpansionCategory(const char* cat) { return string(cat ? cat : "") == "expansion" || string(cat ? cat : "") == SEARCH_PARAM_EXPANSION; }

// The collection and sort choices take one value each.
bool isSingleChoiceCategory(const char* cat) {
  string c = cat ? cat : "";
  return c == kCollChoice || c == kSortChoice;
}

void apply(SearchOptionsState& state, const SearchOptionRow& row, bool set) {
  string param = row.getParam(), value = row.getValue();
  if (!set) {
    state.removeSearch(param.c_str(), value.c_str());
    return;
  }
  if (isSingleChoiceCategory(param.c_str())) state.removeSearch(param.c_str());
  state.addSearch(param.c_str(), value.c_str());
}

bool isApplied(const SearchOptionsState& state, const SearchOptionRow& row) {
  return state.isSearchSet(row.getParam().c_str(), row.getValue().c_str());
}

// The first row of the section that the state holds, else row 0.
int getSelectedRow(SearchOptionSection& sect, const SearchOptionsState& state) {
  for (int i = 0; i < sect.getRowCount(); ++i)
    if (isApplied(state, sect.getRow(i))) return i;
  return 0;
}

string getSearchText(const string& cat, const vector<string>& state) {
  (void)cat;
  if (state.empty()) return "Any";
  if (state.size() > 3) return std::to_string(state.size()) + " selected";
  string out;
  for (const string& v : state) out += (out.empty() ? "" : ", ") + v;
  return out;
}

// What the category's header shows: the titles of its chosen rows.
string getText(SearchOptionCategory& cat, const SearchOptionsState& state) {
  vector<string> titles;
  for (int s = 0; s < cat.getSectionCount(); ++s)
    for (SearchOptionRow& r : cat.getSection(s).mRows)
      if (isApplied(state, r)) titles.push_back(r.getTitle());
  return getSearchText(cat.getId(), titles);
}

static string collChoice(const SearchOptionsState& state) {
  auto it = state.mSettings.find(kCollChoice);
  return it == state.mSettings.end() || it->second.empty() ? "0" : *it->second.begin();
}

bool isSearchingColl(const SearchOptionsState& state) { return collChoice(state) != "0"; }
bool isSearchingCollFoils(const SearchOptionsState& state) { return collChoice(state) == std::to_string(SEARCH_COLL_FOIL_QTY); }

void searchCollQty(SearchOptionsState& state) {
  state.removeSearch(kCollChoice);
  state.addSearch(kCollChoice, std::to_string(SEARCH_COLL_QTY).c_str());
}

// The state as search parameters: the filters, the sort and the collection choice.
void apply(SearchCardParams& params, const SearchOptionsState& state, CardCollection* coll) {
  for (const auto& kv : state.mSettings) {
    for (const string& v : kv.second) {
      if (kv.first == kSortChoice) {
        int sort = stringToInt(v, SORT_BY_NAME);
        if (sort == SORT_BY_CMC) params.sortByCmc();
        else if (sort == SORT_BY_COLOR) params.sortByColor();
        else if (sort == SORT_BY_NUMBER) params.sortByNumber();
        else params.sortByName();
      } else if (kv.first == kCollChoice) {
        if (coll) params.setSearchColl(coll, (SearchCollEnum)stringToInt(v, SEARCH_COLL_NA));
      } else {
        params.addSearch(kv.first.c_str(), v.c_str());
      }
    }
  }
}

string serialize(const SearchOptionsState& state) {
  string out;
  for (const auto& kv : state.mSettings)
    for (const string& v : kv.second) out += escapeText(kv.first) + "\t" + escapeText(v) + "\n";
  return out;
}

void deserialize(SearchOptionsState& state, const string& inputs) {
  map<string, set<string>> settings;
  for (const string& line : split(inputs, '\n')) {
    if (line.empty()) continue;
    vector<string> f = split(line, '\t');
    if (f.size() != 2) throw std::runtime_error("search state line cannot be read: " + line);
    settings[unescapeText(f[0])].insert(unescapeText(f[1]));
  }
  state.mSettings.swap(settings);
}

int totalQtyForSearch(const CardCollection& coll, const SearchCardResults& results) {
  int total = 0;
  for (int mvid : results.mMvids) total += coll.totalQty(mvid);
  return total;
}

static SearchCardParams paramsOf(const Searcher& searcher) {
  SearchCardParams p;
  if (searcher.searchState) apply(p, *searcher.searchState, searcher.coll);
  p.setSearchText(searcher.searchText.c_str());
  p.setUnique(searcher.isUnique);
  return p;
}

// The next page of the search, kept by the searcher; null when there is none.
SearchCardResults* fetchNext(Searcher& searcher, CardDatabase& db) {
  if (!hasNext(searcher)) return nullptr;
  SearchCardParams p = paramsOf(searcher);
  p.setPage((int)searcher.results.size());
  auto* page = new SearchCardResults();
  db.searchCards(p, *page);
  searcher.results.push_back(page);
  if (searcher.mTotal < 0) {
    SearchCardParams all = paramsOf(searcher);
    all.setLimit(INT_MAX / 2);
    SearchCardResults every;
    db.searchCards(all, every);
    searcher.mTotal = every.count();
  }
  return page;
}

int getTotalCount(Searcher& searcher) {
  if (searcher.mTotal >= 0) return searcher.mTotal;
  int n = 0;
  for (SearchCardResults* r : searcher.results) n += r->count();
  return n;
}

bool hasNext(Searcher& searcher) { return searcher.results.empty() || searcher.results.back()->hasNextPage(); }
void addNext(Searcher& searcher, const SearchCardResults& res) { searcher.results.push_back(new SearchCardResults(res)); }

// The mvid at a row counted across the pages fetched.
int getMvid(Searcher& searcher, int row) {
  for (SearchCardResults* r : searcher.results) {
    if (row < r->count()) return r->getMvid(row);
    row -= r->count();
  }
  throw std::out_of_range("no search result at that row");
}

}
