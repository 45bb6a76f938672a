// The deck view's core: sorting a deck into lists, deck statistics, lands to add, draw odds.
#pragma once
#include "CardList.h"

namespace Decked {

class CardDatabase;
class CardCollection;

// Groups a deck (main part, then sideboard) into named lists by a sort type.
class CardSorter {
public:
  CardSorter();
  void sortListByRarity(CardList& cl);
  void sortListByType(CardList& cl);
  void sortListByColor(CardList& cl);
  void sortListByCost(CardList& cl);
  void sortDeckByColor(Deck& cl);
  void sortDeckByCost(Deck& deck);
  void sortDeckByType(Deck& deck);
  void sortDeckByName(Deck& deck);
  void sortDeckByRarity(Deck& deck);
  void sortDeckBySet(Deck& deck);
  CardSortType getSortType() const;
  void setSortType(CardSortType st);
  string getSortText() const;
  void setSortText(const char* txt);
  Deck* getSortDeck();
  CardCollection* getSortColl();
  void setSortColl(CardCollection* coll);
  void sortDeck(CardDatabase& db, Deck& deck);
  int listCount() const;
  CardList& list(int i);
  bool isSideboardList(int i) const;
  bool isMissingList(int i) const;
  int flatten(CardList& dest, int section, int row);
#ifndef SWIG
private:
  struct SortedList { CardList list; bool sideboard; bool missing; };
  void addLists(const CardSet& part, bool sideboard, bool missing);
  CardSortType mSortType = SORTBY_TYPE;
  string mSortText;
  Deck* mDeck = nullptr;
  CardCollection* mColl = nullptr;
  vector<SortedList> mLists;
  void sortDeckBy(Deck& deck, CardSortType st, CardDatabase* db);
#endif
};

class DeckSortItem {
public:
  CardSortType getSortType() const;
  string getName() const;
#ifndef SWIG
  DeckSortItem(CardSortType type, const string& name) : mType(type), mName(name) {}
private:
  CardSortType mType;
  string mName;
#endif
};

// The sort choices of the deck view.
class DeckSortInfo {
public:
  DeckSortInfo();
  int getSortItemCount() const;
  DeckSortItem& getSortItem(int i);
#ifndef SWIG
private:
  vector<DeckSortItem> mItems;
#endif
};

// One statistic of a deck: titled factors, each with its total.
class DeckStatsAggregate {
public:
  int totalFactors() const;
  string factorTitle(int i) const;
  double factorPercentage(int i) const;
  int factorTotal(int i) const;
#ifndef SWIG
  vector<std::pair<string, int>> mFactors;
  int mTotal = 0;  // what the percentages are shares of
  void add(const string& title, int qty);
#endif
};

class DeckStats {
public:
  DeckStats();
  void compile(const Deck& deck);
  DeckStatsAggregate cardTypes() const;
  DeckStatsAggregate manaSymbols() const;
  double avgCastingCost() const;
  DeckStatsAggregate manaCurve() const;
#ifndef SWIG
private:
  DeckStatsAggregate mTypes, mSymbols, mCurve;
  double mAvgCost = 0;
#endif
};

// Totals of card quantities by a property and its value.
class CardTotals {
public:
  CardTotals();
  int sumTotal() const;
  int total(const char* p, const char* v) const;
  void reset();
  void add(const Card& c, int qty);
#ifndef SWIG
private:
  map<std::pair<string, string>, int> mTotals;
  int mSum = 0;
#endif
};

// Calculates adding basic lands to a deck given the non-basic lands.
class AddLandsCalculator {
public:
  AddLandsCalculator();
  void setReplace(bool v);
  void setReplaceBasic(bool v);
  bool isReplace() const;
  bool isReplaceBasic() const;
  string getHeading() const;
  double guessSettings(const Deck& deck);
  void calculate(CardDatabase& db, const Deck& deck, double pct);
  void apply(Deck& deck);
  int getLandCount() const;
  void getLand(int idx, Card& dest) const;
#ifndef SWIG
private:
  bool mReplace = false, mReplaceBasic = false;
  vector<Card> mLands;
#endif
};

class CardProdMana;

// The chance of holding a target of produced mana by each draw.
class ManaDrawStats {
public:
  void setupDeck(const Deck& deck, const CardProdMana& target, int minDraw, int maxDraw);
  double pctForDraw(int draw) const;
  ManaDrawStats();
#ifndef SWIG
private:
  int mMinDraw = 0;
  vector<double> mPct;
#endif
};

}
