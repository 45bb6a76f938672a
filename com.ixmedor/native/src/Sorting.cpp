#include "Sorting.h"
#include "Api.h"
#include "CardDatabase.h"
#include "Collection.h"

#include <algorithm>
#include <cmath>

namespace Decked {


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
  int symbols[5] = {};
  int types[7] = {};
  for (const auto& kv : deck.main().mCards) {
    const Card& c = kv.second;
    for (int t = 0; t < 7; ++t)
      if (c.type().find(kTypes[t]) != string::npos) types[t] += c.qty();
    c.countColoredSymbols(symbols, c.qty());
    if (!c.isLand()) {
      curve[c.cmc()] += c.qty();
      spells += c.qty();
      costs += c.cmc() * c.qty();
    }
  }
  for (int t = 0; t < 7; ++t)
    if (types[t] > 0) mTypes.add(kTypes[t], types[t]);
  mTypes.mTotal = deck.main().totalQty();
  for (int i = 0; i < 5; ++i)
    if (symbols[i] > 0) {
      mSymbols.add(string(1, "WUBRG"[i]), symbols[i]);
      mSymbols.mTotal += symbols[i];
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

// The quantity of cards whose property p ("type", "color", "rarity", "cmc" or "set") is v.
int CardTotals::total(const char* p, const char* v) const {
  auto it = mTotals.find({p ? p : "", v ? v : ""});
  return it == mTotals.end() ? 0 : it->second;
}

void CardTotals::reset() {
  mTotals.clear();
  mSum = 0;
}

void CardTotals::add(const Card& c, int qty) {
  mSum += qty;
  for (const char* t : kTypes)
    if (c.type().find(t) != string::npos) mTotals[{"type", t}] += qty;
  string colors = c.row.colors.empty() ? "C" : c.row.colors;
  for (char l : colors) mTotals[{"color", string(1, l)}] += qty;
  mTotals[{"rarity", c.rarity()}] += qty;
  mTotals[{"cmc", std::to_string(c.cmc())}] += qty;
  mTotals[{"set", c.expansion()}] += qty;
}

namespace {
const char* kBasics[] = {"Plains", "Island", "Swamp", "Mountain", "Forest"};  // W U B R G
}

AddLandsCalculator::AddLandsCalculator() {}
void AddLandsCalculator::setReplace(bool v) { mReplace = v; }
void AddLandsCalculator::setReplaceBasic(bool v) { mReplaceBasic = v; }
bool AddLandsCalculator::isReplace() const { return mReplace; }
bool AddLandsCalculator::isReplaceBasic() const { return mReplaceBasic; }

string AddLandsCalculator::getHeading() const {
  int n = 0;
  for (const Card& c : mLands) n += c.qty();
  return "Add " + std::to_string(n) + " basic land" + (n == 1 ? "" : "s") +
         (mReplace ? ", replacing every land" : mReplaceBasic ? ", replacing the basic lands" : "");
}

// Replaces the basic lands the deck has already; a deck of more than 45 cards gets 40% lands,
// a smaller one 42.5%.
double AddLandsCalculator::guessSettings(const Deck& deck) {
  bool hasBasics = false;
  for (const auto& kv : deck.main().mCards) hasBasics = hasBasics || kv.second.isBasicLand();
  mReplace = false;
  mReplaceBasic = hasBasics;
  return deck.main().totalQty() > 45 ? 40.0 : 42.5;
}

// Basic lands that make pct percent of the deck with the lands it keeps, split between the colours
// in proportion to the coloured symbols of the spells' costs.
void AddLandsCalculator::calculate(CardDatabase& db, const Deck& deck, double pct) {
  mLands.clear();
  int spells = 0, kept = 0;
  int symbols[5] = {};
  for (const auto& kv : deck.main().mCards) {
    const Card& c = kv.second;
    if (c.isLand()) {
      if (!mReplace && !(mReplaceBasic && c.isBasicLand())) kept += c.qty();
      continue;
    }
    spells += c.qty();
    c.countColoredSymbols(symbols, c.qty());
  }
  double p = std::min(std::max(pct, 0.0), 99.0) / 100.0;
  int lands = (int)std::lround(spells * p / (1 - p)) - kept;
  double all = symbols[0] + symbols[1] + symbols[2] + symbols[3] + symbols[4];
  if (lands <= 0 || all <= 0) return;
  // Largest remainders, so the counts add up to the lands wanted.
  int counts[5], given = 0;
  vector<std::pair<double, int>> rest;
  for (int i = 0; i < 5; ++i) {
    double share = lands * symbols[i] / all;
    counts[i] = (int)share;
    given += counts[i];
    rest.emplace_back(share - counts[i], i);
  }
  std::sort(rest.rbegin(), rest.rend());
  for (int i = 0; given < lands; ++i, ++given) counts[rest[i].second]++;
  for (int i = 0; i < 5; ++i) {
    Card land;
    if (counts[i] == 0 || !db.findCardByName(kBasics[i], land)) continue;
    land.setQty(counts[i]);
    mLands.push_back(land);
  }
}

void AddLandsCalculator::apply(Deck& deck) {
  vector<string> remove;
  for (const auto& kv : deck.main().mCards)
    if (kv.second.isLand() && (mReplace || (mReplaceBasic && kv.second.isBasicLand()))) remove.push_back(kv.first);
  for (const string& name : remove) deck.main().mCards.erase(name);
  for (const Card& land : mLands) deck.main().addCard(land, land.qty());
}

int AddLandsCalculator::getLandCount() const { return (int)mLands.size(); }
void AddLandsCalculator::getLand(int idx, Card& dest) const { dest = mLands.at(idx); }

ManaDrawStats::ManaDrawStats() {}

// For each number of cards drawn from minDraw to maxDraw, the chance (in percent) of holding, for
// every mana type, at least the target's number of cards that produce it: the multivariate
// hypergeometric law over the main part, each card counted by the types it produces.
void ManaDrawStats::setupDeck(const Deck& deck, const CardProdMana& target, int minDraw, int maxDraw) {
  map<int, int> byMask;  // produced types as a bit mask -> cards
  int total = 0;
  for (const auto& kv : deck.main().mCards) {
    CardProdMana prod;
    int mask = 0;
    if (kv.second.prodMana(prod)) {
      for (int t = 0; t < 7; ++t)
        if (prod.mana[t]) mask |= 1 << t;
      if (prod.mana[MANA_TYPE_ANY]) mask |= 0x1F;  // any colour is each of the five
      mask |= 1 << MANA_TYPE_ANY;
    }
    byMask[mask] += kv.second.qty();
    total += kv.second.qty();
  }
  vector<int> need;
  for (int t = 0; t < 7; ++t) need.push_back(std::max(0, target.mana[t]));
  auto choose = [](int n, int k) {
    if (k < 0 || k > n) return 0.0;
    double r = 1;
    for (int i = 1; i <= k; ++i) r = r * (n - k + i) / i;
    return r;
  };
  // A state: the cards drawn so far and, per type, the producers held (capped at the need),
  // with the number of ways to draw it.
  mMinDraw = minDraw;
  mPct.clear();
  for (int n = minDraw; n <= maxDraw; ++n) {
    map<std::pair<int, vector<int>>, double> ways{{{0, vector<int>(7)}, 1.0}};
    for (const auto& cat : byMask) {
      map<std::pair<int, vector<int>>, double> next;
      for (const auto& st : ways)
        for (int j = 0; j <= cat.second && st.first.first + j <= n; ++j) {
          vector<int> held = st.first.second;
          for (int t = 0; t < 7; ++t)
            if (cat.first & (1 << t)) held[t] = std::min(need[t], held[t] + j);
          next[{st.first.first + j, held}] += st.second * choose(cat.second, j);
        }
      ways.swap(next);
    }
    double all = choose(total, n);
    auto good = ways.find({n, need});
    mPct.push_back(all > 0 && good != ways.end() ? 100.0 * good->second / all : 0);
  }
}

double ManaDrawStats::pctForDraw(int draw) const {
  int i = draw - mMinDraw;
  return i >= 0 && i < (int)mPct.size() ? mPct[i] : 0;
}

}
