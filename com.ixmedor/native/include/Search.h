// Card search: the options offered, the user's choices, the query parameters and the results.
#pragma once
#include "Common.h"

namespace Decked {

class CardCollection;
class CardExpansionList;

class SearchCardParams {
public:
  SearchCardParams();
  SearchCollEnum searchColl;
  CardCollection* coll;
  bool isUniqueSets;
  string serialize() const;
  void deserialize(const string& input);
  void setLimit(int alimit);
  void setFetchName(bool v);
  void setWhereClause(const string& s);
  void addTerm(const string& term);
  void addSearch(const char* setname, const char* v);
  bool isSearchSet(const char* setname, const char* v) const;
  void setExpansion(const char* exp);
  void sortByCmc();
  void sortByColor();
  void sortByName();
  void sortByNumber();
  void hideContent();
  void showContent();
  void setUnique(bool v);
  void setSearchName(const char* s);
  void setSearchText(const char* s);
  void searchCollNa();
  void searchCollQty(CardCollection* coll);
  void searchCollQty4(CardCollection* coll);
  void searchCollNoQty(CardCollection* coll);
  void searchCollNoQty4(CardCollection* coll);
  void searchCollFoilQty(CardCollection* coll);
  void setSearchColl(CardCollection* coll, SearchCollEnum searchType);
  int getPage() const;
  void setPage(int page);
#ifndef SWIG
  map<string, set<string>> mSearch;
  vector<string> mTerms;
  string mWhere, mExpansion, mSearchName, mSearchText;
  int mSort = 0, mContent = 0, mLimit = 60, mPage = 0;
  bool mUnique = true, mFetchName = false;
#endif
};

// One page of search results.
class SearchCardResults {
public:
  SearchCardResults();
  void clear();
  void addString(const string& s);
  void addMvid(int mvid);
  int getMvid(int i) const;
  int count() const;
  int stringCount() const;
  string getString(int pos) const;
  bool hasNextPage() const;
  bool hasPrevPage() const;
#ifndef SWIG
  vector<int> mMvids;
  vector<string> mStrings;
  bool mHasNext = false, mHasPrev = false;
  int mTotal = 0;
#endif
};

class SearchOptionRow {
public:
  SearchOptionRow();
  SearchOptionRow(const char* id, const char* param);
  SearchOptionRow(const char* id, const char* title, const char* param, const char* value);
  string getTitle() const;
  string getId() const;
  string getParam() const;
  string getValue() const;
#ifndef SWIG
private:
  string mId, mTitle, mParam, mValue;
#endif
};

class SearchOptionSection {
public:
  SearchOptionSection();
  SearchOptionSection(const char* id, const char* title);
  string getId() const;
  string getTitle() const;
  int getRowCount() const;
  SearchOptionRow& getRow(int idx);
  SearchOptionRow& getRowById(const char* id);
#ifndef SWIG
  string mId, mTitle;
  std::deque<SearchOptionRow> mRows;  // rows keep their address as more are added
#endif
};

// The rows of a category whose titles hold a text.
class SearchOptionFilter {
public:
  void addRow(SearchOptionRow* row);
  int getRowCount() const;
  SearchOptionRow* getRow(int idx);
  SearchOptionFilter();
#ifndef SWIG
private:
  vector<SearchOptionRow*> mRows;
#endif
};

class SearchOptionCategory {
public:
  SearchOptionCategory();
  SearchOptionCategory(const char* id, const char* title);
  string getTitle() const;
  string getId() const;
  int getSectionCount() const;
  SearchOptionSection& getSection(int idx);
  SearchOptionSection& getSectionById(const char* id);
  SearchOptionFilter filter(const char* searchStr);
#ifndef SWIG
  string mId, mTitle;
  std::deque<SearchOptionSection> mSections;
#endif
};

class SearchOptionChoiceItem {
public:
  SearchOptionChoiceItem(int idx, const char* title);
  int getIdx() const;
  string getTitle() const;
#ifndef SWIG
private:
  int mIdx;
  string mTitle;
#endif
};

// The user's choices: for each search key, the set of values chosen.
class SearchOptionsState {
public:
  map<string, set<string>>& getSettings();
  void addSearch(const char* setname, const char* v);
  void removeSearch(const char* setname, const char* v);
  void removeSearch(const char* setname);
  bool isSearchSet(const char* setname, const char* v) const;
  int selectedCount() const;
  void apply(const SearchOptionsState& other);
  SearchOptionsState();
#ifndef SWIG
  map<string, set<string>> mSettings;
#endif
};

// The tree of search options: categories, their sections and rows, and the collection and sort
// choices.
class SearchOptions {
public:
  static string CollChoiceId();
  static string SortChoiceId();
  SearchOptions();
  void setExpansionList(CardExpansionList* list);
  void init();
  SearchOptionCategory& getCategory(const char* catid);
  SearchOptionSection& getCollSection();
  SearchOptionSection& getSortSection();
  SearchOptionCategory& getlayouts();
  SearchOptionCategory& getGames();
  SearchOptionCategory& getExpansionCategory();
  SearchOptionCategory& getColorCategory();
  SearchOptionCategory& getColorIDCategory();
  SearchOptionCategory& getProducesColorCategory();
  SearchOptionCategory& getCardTypeCategory();
  SearchOptionCategory& getCmcCategory();
  SearchOptionCategory& getPowerCategory();
  SearchOptionCategory& getToughnessCategory();
#ifndef SWIG
private:
  CardExpansionList* mExpList = nullptr;
  std::deque<SearchOptionCategory> mCategories;
  SearchOptionSection mColl, mSort;
  SearchOptionCategory mEmpty;
#endif
};

// A search read page by page.
class Searcher {
public:
  SearchOptionsState* searchState;
  string searchText;
  bool isUnique;
  vector<SearchCardResults*> results;
  CardCollection* coll;
  Searcher(SearchOptionsState* state, const string& text, bool isUnique, CardCollection* coll);
#ifndef SWIG
  ~Searcher();
  Searcher(const Searcher&) = delete;
  Searcher& operator=(const Searcher&) = delete;
  int mTotal = -1;
#endif
};

}
