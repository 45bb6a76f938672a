#include "Search.h"
#include "Api.h"

namespace Decked {

static const char* kSearchWork = "card search (the card search work)";

SearchCardParams::SearchCardParams() : searchColl(SEARCH_COLL_NA), coll(nullptr), isUniqueSets(false) {}
string SearchCardParams::serialize() const { notYet(kSearchWork); }
void SearchCardParams::deserialize(const string&) { notYet(kSearchWork); }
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
SearchOptionRow& SearchOptionSection::getRowById(const char*) { notYet(kSearchWork); }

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
SearchOptionSection& SearchOptionCategory::getSectionById(const char*) { notYet(kSearchWork); }
SearchOptionFilter SearchOptionCategory::filter(const char*) { notYet(kSearchWork); }

SearchOptionChoiceItem::SearchOptionChoiceItem(int idx, const char* title) : mIdx(idx), mTitle(title ? title : "") {}
int SearchOptionChoiceItem::getIdx() const { return mIdx; }
string SearchOptionChoiceItem::getTitle() const { return mTitle; }

SearchOptionsState::SearchOptionsState() {}
map<string, set<string>>& SearchOptionsState::getSettings() { return mSettings; }
void SearchOptionsState::addSearch(const char*, const char*) { notYet(kSearchWork); }
void SearchOptionsState::removeSearch(const char*, const char*) { notYet(kSearchWork); }
void SearchOptionsState::removeSearch(const char*) { notYet(kSearchWork); }
bool SearchOptionsState::isSearchSet(const char*, const char*) const { notYet(kSearchWork); }
int SearchOptionsState::selectedCount() const { notYet(kSearchWork); }
void SearchOptionsState::apply(const SearchOptionsState&) { notYet(kSearchWork); }

string SearchOptions::CollChoiceId() { notYet(kSearchWork); }
string SearchOptions::SortChoiceId() { notYet(kSearchWork); }
SearchOptions::SearchOptions() {}
void SearchOptions::setExpansionList(CardExpansionList* list) { mExpList = list; }
void SearchOptions::init() { notYet(kSearchWork); }
SearchOptionCategory& SearchOptions::getCategory(const char*) { notYet(kSearchWork); }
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

SearchCardResults* fetchNext(Searcher&, CardDatabase&) { notYet(kSearchWork); }
int getTotalCount(Searcher&) { notYet(kSearchWork); }
bool hasNext(Searcher&) { notYet(kSearchWork); }
void addNext(Searcher&, const SearchCardResults&) { notYet(kSearchWork); }
int getMvid(Searcher&, int) { notYet(kSearchWork); }
string getSearchText(const string&, const vector<string>&) { notYet(kSearchWork); }
string getText(SearchOptionCategory&, const SearchOptionsState&) { notYet(kSearchWork); }
int getSelectedRow(SearchOptionSection&, const SearchOptionsState&) { notYet(kSearchWork); }
void apply(SearchOptionsState&, const SearchOptionRow&, bool) { notYet(kSearchWork); }
bool isApplied(const SearchOptionsState&, const SearchOptionRow&) { notYet(kSearchWork); }
bool isSearchingColl(const SearchOptionsState&) { notYet(kSearchWork); }
bool isSearchingCollFoils(const SearchOptionsState&) { notYet(kSearchWork); }
void searchCollQty(SearchOptionsState&) { notYet(kSearchWork); }
bool isExpansionCategory(const char*) { notYet(kSearchWork); }
bool isSingleChoiceCategory(const char*) { notYet(kSearchWork); }
void apply(SearchCardParams&, const SearchOptionsState&, CardCollection*) { notYet(kSearchWork); }
string serialize(const SearchOptionsState&) { notYet(kSearchWork); }
void deserialize(SearchOptionsState&, const string&) { notYet(kSearchWork); }
int totalQtyForSearch(const CardCollection&, const SearchCardResults&) { notYet(kSearchWork); }

}
