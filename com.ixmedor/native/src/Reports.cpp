#include "Reports.h"
#include "Api.h"
#include "CardList.h"
#include "Collection.h"
#include "DbSystem.h"
#include "Search.h"

#include <algorithm>
#include <cstdio>
#include <cstdlib>

namespace Decked {

CollectionReportRow::CollectionReportRow() {}
bool CollectionReportRow::hasValue() const { return mHasValue; }
int CollectionReportRow::value() const { return mValue; }
void CollectionReportRow::setValue(int v) {
  mValue = v;
  mHasValue = true;
}

CollectionReportSection::CollectionReportSection() {}
CollectionReportSection::CollectionReportSection(const string& id, const string& title) : sectionId(id), title(title) {}
void CollectionReportSection::addRow(const CollectionReportRow& row) { mRows.push_back(row); }
int CollectionReportSection::rowCount() const { return (int)mRows.size(); }
CollectionReportRow* CollectionReportSection::getRow(int i) {
  return i >= 0 && i < (int)mRows.size() ? &mRows[i] : nullptr;
}

CollectionReport::CollectionReport() : priceSource(nullptr) {}
void CollectionReport::addSection(const CollectionReportSection& section) { mSections.push_back(section); }
int CollectionReport::sectionCount() const { return (int)mSections.size(); }
CollectionReportSection* CollectionReport::getSection(int i) {
  return i >= 0 && i < (int)mSections.size() ? &mSections[i] : nullptr;
}
// The row's filter, in place of any other value of its search key.
void CollectionReport::apply(SearchOptionsState& state, const CollectionReportRow& row) {
  if (row.searchCat.empty()) return;
  state.removeSearch(row.searchCat.c_str());
  state.addSearch(row.searchCat.c_str(), row.searchValue.c_str());
}

namespace {
CollectionReportRow reportRow(const char* section, const char* title, const char* cat, const char* value) {
  CollectionReportRow r;
  r.sectionId = section;
  r.title = title;
  r.searchCat = cat;
  r.searchValue = value;
  return r;
}

// Adds qty regular and foil copies of a card at its price to a total.
void addTo(CardPrice& total, const CardPrice& price, int reg, int foil) {
  total.regularPrice.qty += reg;
  total.regularPrice.cents += reg * price.regularPrice.cents;
  total.foilPrice.qty += foil;
  total.foilPrice.cents += foil * price.foilApproxCents();
}

bool rowHolds(const CollectionReportRow& row, const Card& c) {
  if (row.searchCat == SEARCH_PARAM_RARITY) return c.rarity() == row.searchValue;
  if (row.searchCat == SEARCH_PARAM_EXPANSION) return c.expansion() == row.searchValue;
  if (row.searchCat == SEARCH_PARAM_COLOR)
    return row.searchValue == "C" ? c.row.colors.empty() : c.row.colors.find(row.searchValue) != string::npos;
  return false;
}
}

// The sections of a collection report and their rows, each with the search filter it stands for.
CollectionReport CollectionReport::baseReport() {
  CollectionReport r;
  r.addSection(CollectionReportSection("total", "Collection"));
  CollectionReportSection rarity("rarity", "By Rarity");
  const char* rarities[][2] = {{"M", "Mythic Rare"}, {"R", "Rare"}, {"U", "Uncommon"}, {"C", "Common"}, {"L", "Basic Land"}};
  for (auto& x : rarities) rarity.addRow(reportRow("rarity", x[1], SEARCH_PARAM_RARITY, x[0]));
  r.addSection(rarity);
  CollectionReportSection color("color", "By Color");
  const char* colors[][2] = {{"W", "White"}, {"U", "Blue"}, {"B", "Black"}, {"R", "Red"}, {"G", "Green"}, {"C", "Colorless"}};
  for (auto& x : colors) color.addRow(reportRow("color", x[1], SEARCH_PARAM_COLOR, x[0]));
  r.addSection(color);
  r.addSection(CollectionReportSection("set", "By Set"));
  return r;
}

CollectionReportGenerator::CollectionReportGenerator() {}
CardPriceSource* CollectionReportGenerator::getPriceSource() { return mSource; }

// Every owned card counted, regular and foil apart, at the source's prices: each section's total
// is the collection's, each row's that of the cards it holds.
CollectionReport CollectionReportGenerator::generate(DbSystem* db, CardCollection* coll, CardPriceSource* priceSource) {
  mSource = priceSource;
  CollectionReport report = CollectionReport::baseReport();
  report.priceSource = priceSource;
  if (!db || !coll) return report;
  CollectionReportSection& sets = report.mSections.back();
  CardExpansionList& exps = db->getExpList();
  for (int b = 0; b < exps.getBlockCount(); ++b)
    for (const CardExpansion& e : exps.getBlock(b)->mExpansions) {
      sets.addRow(reportRow("set", e.getTitle().c_str(), SEARCH_PARAM_EXPANSION, e.getId().c_str()));
      sets.mRows.back().setId = e.getId();
    }
  for (const auto& kv : coll->mItems) {
    Card card;
    if (!db->getDb().findCard(kv.first, card)) continue;
    CardPrice price = priceSource ? db->getPricer().price(priceSource, kv.first) : CardPrice::invalid;
    for (CollectionReportSection& sec : report.mSections) {
      addTo(sec.price, price, kv.second.regularQty, kv.second.foilQty);
      for (CollectionReportRow& row : sec.mRows)
        if (rowHolds(row, card)) addTo(row.price, price, kv.second.regularQty, kv.second.foilQty);
    }
  }
  // Sets the collection has nothing of are left out.
  sets.mRows.erase(std::remove_if(sets.mRows.begin(), sets.mRows.end(),
                                  [](const CollectionReportRow& r) { return r.price.regularPrice.qty + r.price.foilPrice.qty == 0; }),
                   sets.mRows.end());
  return report;
}

static string csvField(const string& s) {
  if (s.find_first_of(",\"\n") == string::npos) return s;
  string out = "\"";
  for (char c : s) out += c == '"' ? string("\"\"") : string(1, c);
  return out + "\"";
}

// A row per owned card: its counts and its prices at the source.
string exportToCsv(CardCollection* coll, DbSystem* db, CardPriceSource* priceSource) {
  string out = "mvid,name,set,number,rarity,regular,foil,regular price,foil price\n";
  if (!coll || !db) return out;
  for (const auto& kv : coll->mItems) {
    Card c;
    if (!db->getDb().findCard(kv.first, c)) continue;
    CardPrice p = priceSource ? db->getPricer().price(priceSource, kv.first) : CardPrice::invalid;
    out += std::to_string(kv.first) + "," + csvField(c.name()) + "," + c.expansion() + "," + csvField(c.cardnumber()) + "," +
           c.rarity() + "," + std::to_string(kv.second.regularQty) + "," + std::to_string(kv.second.foilQty) + "," +
           (p.isValid() ? formatCents(nullptr, p.regularPrice.cents) : "") + "," + (p.isValid() ? formatCents(nullptr, p.foilApproxCents()) : "") + "\n";
  }
  return out;
}

// The deck at the source's regular prices: all of it, what the collection holds, what it lacks.
CollectionReport priceDeck(Deck& deck, DbSystem* db, CardPriceSource* priceSource, CardCollection* coll) {
  CollectionReport report;
  report.priceSource = priceSource;
  if (!db) return report;
  CardCollection none;
  Deck missing, owned;
  computeMissing(coll ? *coll : none, db->getDb(), deck, missing, owned);
  const std::pair<const char*, Deck*> parts[] = {{"deck", &deck}, {"owned", &owned}, {"missing", &missing}};
  const char* titles[] = {"Deck", "Owned", "Missing"};
  for (int i = 0; i < 3; ++i) {
    CollectionReportSection sec(parts[i].first, titles[i]);
    for (const CardSet* part : {&parts[i].second->main(), &parts[i].second->sb()})
      for (const auto& kv : part->mCards) {
        CardPrice price = priceSource ? db->getPricer().price(priceSource, kv.second.mvid()) : CardPrice::invalid;
        CollectionReportRow row = reportRow(parts[i].first, kv.first.c_str(), "", "");
        row.card = kv.second;
        row.setId = kv.second.expansion();
        addTo(row.price, price, kv.second.qty(), 0);
        addTo(sec.price, price, kv.second.qty(), 0);
        sec.addRow(row);
      }
    report.addSection(sec);
  }
  return report;
}

// The source's buying page for the deck's text, beside its price index.
string buyDeckUrl(CardPriceSource* priceSource, Deck* deck) {
  if (!priceSource || !deck) return "";
  string base = priceSource->indexUrl.substr(0, priceSource->indexUrl.rfind('/'));
  return base + "/buy?deck=" + escapeUrl(DeckFormatter(*deck).exportMtgoText());
}

}
