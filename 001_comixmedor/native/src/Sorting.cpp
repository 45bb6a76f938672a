#include "Sorting.h"
#include "Api.h"
#include "Collection.h"

#include <algorithm>

namespace Decked {

static const char* kAnalysisWork = "deck analysis (the deck analysis work)";

namespace {
const char* kTypes[] = {"Creature", "Planeswalker", "Instant", "Sorcery", "Artifact", "Enchantment", "Land"};
const char* kTypeLists[] = {"Creatures", "Planeswalkers", "Instants", "Sorceries", "Artifacts", "Enchantments", "Lands"};
const char* kFormats[] = {"Standard", "Modern", "Extended", "Commander", "Legacy", "Pauper", "Pioneer", "Historic"};

// The group of a card under a sort type: its rank (lists come in rank order) and the list's name.
std::pair<int, string> groupOf(const Card& c, CardSortType st, const string& sortText) {
  switch (st) {
    case SORTBY_TYPE:
      for (int i = 0; i < 7; ++i)
        if (c.type().find(kTypes[i]) != string::npos) return {i, kTypeLists[i]};
      return {7, "Other"};
    case SORTBY_TYPE2: {
      string t = c.type().substr(0, c.type().find(" — "));
      return {0, t};
    }
    case SORTBY_COST:
      return c.isLand() ? std::make_pair(1000, string("Lands")) : std::make_pair(c.cmc(), "Cost " + std::to_string(c.cmc()));
    case SORTBY_COLOR: {
      static const char* names[] = {"", "White", "Blue", "Black", "Red", "Green", "Multicolor", "Colorless", "Lands", "Basic Lands"};
      return {c.colorOrder(), names[c.colorOrder()]};
    }
    case SORTBY_COUNT: return {-c.qty(), std::to_string(c.qty()) + (c.qty() == 1 ? " copy" : " copies")};
    case SORTBY_RARITY: {
      static const string order = "MRUCL";
      static const char* names[] = {"Mythic Rare", "Rare", "Uncommon", "Common", "Basic Land"};
      size_t i = order.find(c.rarity().empty() ? 'C' : c.rarity()[0]);
      return i == string::npos ? std::make_pair(5, string("Other")) : std::make_pair((int)i, string(names[i]));
    }
    case SORTBY_SET: return {0, c.setTitle.empty() ? c.expansion() : c.setTitle};
    case SORTBY_TEXT:
      if (sortText.empty()) return {0, "Main Deck"};
      return lower(c.text()).find(lower(sortText)) != string::npos ? std::make_pair(0, "Text: " + sortText)
                                                                  : std::make_pair(1, string("Other"));
    case SORTBY_FORMAT_STANDARD: case SORTBY_FORMAT_MODERN: case SORTBY_FORMAT_EXTENDED: case SORTBY_FORMAT_EDH:
    case SORTBY_FORMAT_LEGACY: case SORTBY_FORMAT_PAUPER: case SORTBY_FORMAT_PIONEER: case SORTBY_FORMAT_HISTORIC: {
      int fmt = st >= SORTBY_FORMAT_PIONEER ? TOUR_PIONEER + (st - SORTBY_FORMAT_PIONEER) : st - SORTBY_FORMAT_STANDARD;
      bool legal = c.isFormatLegal((TournamentFormat)fmt);
      return {legal ? 0 : 1, string(legal ? "Legal in " : "Not legal in ") + kFormats[fmt]};
    }
    case SORTBY_COLL: return {0, "In Collection"};
    default: return {0, "Main Deck"};
  }
}

int rarityRank(const Card& c) { return (int)string("MRUCL").find(c.rarity().empty() ? 'C' : c.rarity()[0]); }
int typeRank(const Card& c) { return groupOf(c, SORTBY_TYPE, "").first; }

template <class Key> void sortBy(CardList& cl, Key key) {
  std::stable_sort(cl.mCards.begin(), cl.mCards.end(), [&](const Card& a, const Card& b) {
    auto ka = key(a), kb = key(b);
    return ka != kb ? ka < kb : a.name() < b.name();
  });
}
}

CardSorter::CardSorter() {}
void CardSorter::sortListByRarity(CardList& cl) { sortBy(cl, rarityRank); }
void CardSorter::sortListByType(CardList& cl) { sortBy(cl, typeRank); }
void CardSorter::sortListByColor(CardList& cl) { sortBy(cl, [](const Card& c) { return c.colorOrder(); }); }
void CardSorter::sortListByCost(CardList& cl) { sortBy(cl, [](const Card& c) { return c.isLand() ? 1000 : c.cmc(); }); }
void CardSorter::sortDeckByColor(Deck& deck) { sortDeckBy(deck, SORTBY_COLOR, nullptr); }
void CardSorter::sortDeckByCost(Deck& deck) { sortDeckBy(deck, SORTBY_COST, nullptr); }
void CardSorter::sortDeckByType(Deck& deck) { sortDeckBy(deck, SORTBY_TYPE, nullptr); }
void CardSorter::sortDeckByName(Deck& deck) { sortDeckBy(deck, SORTBY_NAME, nullptr); }
void CardSorter::sortDeckByRarity(Deck& deck) { sortDeckBy(deck, SORTBY_RARITY, nullptr); }
void CardSorter::sortDeckBySet(Deck& deck) { sortDeckBy(deck, SORTBY_SET, nullptr); }
CardSortType CardSorter::getSortType() const { return mSortType; }
void CardSorter::setSortType(CardSortType st) { mSortType = st; }
string CardSorter::getSortText() const { return mSortText; }
void CardSorter::setSortText(const char* txt) { mSortText = txt ? txt : ""; }
Deck* CardSorter::getSortDeck() { return mDeck; }
CardCollection* CardSorter::getSortColl() { return mColl; }
void CardSorter::setSortColl(CardCollection* coll) { mColl = coll; }
void CardSorter::sortDeck(CardDatabase& db, Deck& deck) { sortDeckBy(deck, mSortType, &db); }

// The part's lists: the main part's grouped by the sort type, the sideboard's as one list.
void CardSorter::addLists(const CardSet& part, bool sideboard, bool missing) {
  map<std::pair<int, string>, CardList> groups;
  for (const auto& kv : part.mCards) {
    std::pair<int, string> g = sideboard ? std::make_pair(0, string("Sideboard")) : groupOf(kv.second, mSortType, mSortText);
    if (missing) g.second = sideboard ? "Sideboard (Missing)" : "Missing";
    groups[g].addCard(kv.second);
  }
  for (auto& kv : groups) {
    kv.second.setName(kv.first.second);
    if (mSortType == SORTBY_NAME) kv.second.sortByName();
    else kv.second.standardSort();
    mLists.push_back({kv.second, sideboard, missing});
  }
}

void CardSorter::sortDeckBy(Deck& deck, CardSortType st, CardDatabase* db) {
  mSortType = st;
  mDeck = &deck;
  mLists.clear();
  if (st == SORTBY_COLL && db) {
    // What the collection holds, then what it lacks.
    CardCollection none;
    Deck missing, owned;
    computeMissing(mColl ? *mColl : none, *db, deck, missing, owned);
    addLists(owned.main(), false, false);
    addLists(missing.main(), false, true);
    addLists(owned.sb(), true, false);
    addLists(missing.sb(), true, true);
    return;
  }
  addLists(deck.main(), false, false);
  addLists(deck.sb(), true, false);
}

int CardSorter::listCount() const { return (int)mLists.size(); }
CardList& CardSorter::list(int i) { return mLists.at(i).list; }
bool CardSorter::isSideboardList(int i) const { return i >= 0 && i < (int)mLists.size() && mLists[i].sideboard; }
bool CardSorter::isMissingList(int i) const { return i >= 0 && i < (int)mLists.size() && mLists[i].missing; }

// Every list's cards into dest in order; the index in dest of a list's row, or -1.
int CardSorter::flatten(CardList& dest, int section, int row) {
  int found = -1;
  for (int i = 0; i < (int)mLists.size(); ++i) {
    if (i == section && row >= 0 && row < mLists[i].list.count()) found = dest.count() + row;
    dest.addList(mLists[i].list);
  }
  return found;
}

CardSortType DeckSortItem::getSortType() const { return mType; }
string DeckSortItem::getName() const { return mName; }

// Every sort type, in the order of CardSortType.
DeckSortInfo::DeckSortInfo() {
  const char* names[] = {"Type", "Type Line", "Cost", "Color", "Count", "Rarity", "Set", "Name", "Standard",
                         "Modern", "Extended", "Commander", "Legacy", "Pauper", "Text", "Collection", "Pioneer", "Historic"};
  for (int i = 0; i <= SORTBY_FORMAT_HISTORIC; ++i) mItems.emplace_back((CardSortType)i, names[i]);
}
int DeckSortInfo::getSortItemCount() const { return (int)mItems.size(); }
DeckSortItem& DeckSortInfo::getSortItem(int i) { return mItems.at(i); }

void DeckStatsAggregate::add(const string& title, int qty) {
  for (auto& f : mFactors)
    if (f.first == title) {
      f.second += qty;
      return;
    }
  mFactors.emplace_back(title, qty);
}
int DeckStatsAggregate::totalFactors() const { return (int)mFactors.size(); }
string DeckStatsAggregate::factorTitle(int i) const { return i >= 0 && i < (int)mFactors.size() ? mFactors[i].first : ""; }
int DeckStatsAggregate::factorTotal(int i) const { return i >= 0 && i < (int)mFactors.size() ? mFactors[i].second : 0; }
// The factor's share of the total, from 0 to 100.
double DeckStatsAggregate::factorPercentage(int i) const { return mTotal > 0 ? 100.0 * factorTotal(i) / mTotal : 0; }

DeckStats::DeckStats() {}

// Statistics of the main part: its card types, the coloured symbols of its costs, and the curve
// and average cost of its spells (lands left out).
void DeckStats::compile(const Deck& deck) {
  mTypes = mSymbols = mCurve = DeckStatsAggregate();
  int spells = 0, costs = 0;
  map<int, int> curve;
  map<char, int> symbols;
  int types[7] = {};
  for (const auto& kv : deck.main().mCards) {
    const Card& c = kv.second;
    for (int t = 0; t < 7; ++t)
      if (c.type().find(kTypes[t]) != string::npos) types[t] += c.qty();
    ManaSymbols syms(c.manaCost().c_str());
    for (int i = 0; i < syms.count(); ++i)
      for (char l : syms.get(i))
        if (string("WUBRG").find(l) != string::npos) symbols[l] += c.qty();
    if (!c.isLand()) {
      curve[c.cmc()] += c.qty();
      spells += c.qty();
      costs += c.cmc() * c.qty();
    }
  }
  for (int t = 0; t < 7; ++t)
    if (types[t] > 0) mTypes.add(kTypes[t], types[t]);
  mTypes.mTotal = deck.main().totalQty();
  for (char l : string("WUBRG"))
    if (symbols.count(l)) {
      mSymbols.add(string(1, l), symbols[l]);
      mSymbols.mTotal += symbols[l];
    }
  for (int cmc = 0; !curve.empty() && cmc <= curve.rbegin()->first; ++cmc) mCurve.add(std::to_string(cmc), curve[cmc]);
  mCurve.mTotal = spells;
  mAvgCost = spells > 0 ? (double)costs / spells : 0;
}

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
