#include "Sorting.h"
#include "Api.h"

namespace Decked {

static const char* kSortWork = "sorting decks (the deck view work)";
static const char* kStatsWork = "deck statistics (the deck view work)";
static const char* kAnalysisWork = "deck analysis (the deck analysis work)";

CardSorter::CardSorter() {}
void CardSorter::sortListByRarity(CardList&) { notYet(kSortWork); }
void CardSorter::sortListByType(CardList&) { notYet(kSortWork); }
void CardSorter::sortListByColor(CardList&) { notYet(kSortWork); }
void CardSorter::sortListByCost(CardList&) { notYet(kSortWork); }
void CardSorter::sortDeckByColor(Deck&) { notYet(kSortWork); }
void CardSorter::sortDeckByCost(Deck&) { notYet(kSortWork); }
void CardSorter::sortDeckByType(Deck&) { notYet(kSortWork); }
void CardSorter::sortDeckByName(Deck&) { notYet(kSortWork); }
void CardSorter::sortDeckByRarity(Deck&) { notYet(kSortWork); }
void CardSorter::sortDeckBySet(Deck&) { notYet(kSortWork); }
CardSortType CardSorter::getSortType() const { return mSortType; }
void CardSorter::setSortType(CardSortType st) { mSortType = st; }
string CardSorter::getSortText() const { return mSortText; }
void CardSorter::setSortText(const char* txt) { mSortText = txt ? txt : ""; }
Deck* CardSorter::getSortDeck() { return mDeck; }
CardCollection* CardSorter::getSortColl() { return mColl; }
void CardSorter::setSortColl(CardCollection* coll) { mColl = coll; }
void CardSorter::sortDeck(CardDatabase&, Deck&) { notYet(kSortWork); }
int CardSorter::listCount() const { return (int)mLists.size(); }
CardList& CardSorter::list(int i) { return mLists.at(i).list; }
bool CardSorter::isSideboardList(int i) const { return i >= 0 && i < (int)mLists.size() && mLists[i].sideboard; }
bool CardSorter::isMissingList(int i) const { return i >= 0 && i < (int)mLists.size() && mLists[i].missing; }
int CardSorter::flatten(CardList&, int, int) { notYet(kSortWork); }

CardSortType DeckSortItem::getSortType() const { return mType; }
string DeckSortItem::getName() const { return mName; }

DeckSortInfo::DeckSortInfo() {}
int DeckSortInfo::getSortItemCount() const { return (int)mItems.size(); }
DeckSortItem& DeckSortInfo::getSortItem(int i) { return mItems.at(i); }

int DeckStatsAggregate::totalFactors() const { return (int)mFactors.size(); }
string DeckStatsAggregate::factorTitle(int i) const { return i >= 0 && i < (int)mFactors.size() ? mFactors[i].first : ""; }
double DeckStatsAggregate::factorPercentage(int) const { notYet(kStatsWork); }
int DeckStatsAggregate::factorTotal(int i) const { return i >= 0 && i < (int)mFactors.size() ? mFactors[i].second : 0; }

DeckStats::DeckStats() {}
void DeckStats::compile(const Deck&) { notYet(kStatsWork); }
DeckStatsAggregate DeckStats::cardTypes() const { return mTypes; }
DeckStatsAggregate DeckStats::manaSymbols() const { return mSymbols; }
double DeckStats::avgCastingCost() const { return mAvgCost; }
DeckStatsAggregate DeckStats::manaCurve() const { return mCurve; }

CardTotals::CardTotals() {}
int CardTotals::sumTotal() const { return mSum; }
int CardTotals::total(const char*, const char*) const { notYet(kAnalysisWork); }
void CardTotals::reset() {
  mTotals.clear();
  mSum = 0;
}
void CardTotals::add(const Card&, int) { notYet(kAnalysisWork); }

AddLandsCalculator::AddLandsCalculator() {}
void AddLandsCalculator::setReplace(bool v) { mReplace = v; }
void AddLandsCalculator::setReplaceBasic(bool v) { mReplaceBasic = v; }
bool AddLandsCalculator::isReplace() const { return mReplace; }
bool AddLandsCalculator::isReplaceBasic() const { return mReplaceBasic; }
string AddLandsCalculator::getHeading() const { notYet(kAnalysisWork); }
double AddLandsCalculator::guessSettings(const Deck&) { notYet(kAnalysisWork); }
void AddLandsCalculator::calculate(CardDatabase&, const Deck&, double) { notYet(kAnalysisWork); }
void AddLandsCalculator::apply(Deck&) { notYet(kAnalysisWork); }
int AddLandsCalculator::getLandCount() const { return (int)mLands.size(); }
void AddLandsCalculator::getLand(int idx, Card& dest) const { dest = mLands.at(idx); }

ManaDrawStats::ManaDrawStats() {}
void ManaDrawStats::setupDeck(const Deck&, const CardProdMana&, int, int) { notYet(kAnalysisWork); }
double ManaDrawStats::pctForDraw(int) const { notYet(kAnalysisWork); }

}
