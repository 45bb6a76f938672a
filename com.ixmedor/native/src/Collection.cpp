#include "Collection.h"
#include "Api.h"
#include "CardDatabase.h"
#include "CardList.h"
#include "Search.h"

#include <sstream>
#include <stdexcept>

namespace Decked {

CardCollectionItem CardCollectionItem::empty;
CardCollectionItem::CardCollectionItem() : regularQty(0), foilQty(0) {}
bool CardCollectionItem::isEmpty() const { return regularQty <= 0 && foilQty <= 0 && notes.empty(); }
int CardCollectionItem::totalQty() const { return regularQty + foilQty; }

CardCollection::CardCollection() {}
bool CardCollection::isEmpty() const { return mItems.empty(); }

int CardCollection::totalReg() const {
  int total = 0;
  for (const auto& kv : mItems) total += kv.second.regularQty;
  return total;
}

int CardCollection::totalFoil() const {
  int total = 0;
  for (const auto& kv : mItems) total += kv.second.foilQty;
  return total;
}

CardCollectionItem CardCollection::item(int mvid) const {
  auto it = mItems.find(mvid);
  return it == mItems.end() ? CardCollectionItem::empty : it->second;
}

bool CardCollection::contains(int mvid) const { return item(mvid).regularQty > 0; }
bool CardCollection::containsFoil(int mvid) const { return item(mvid).foilQty > 0; }
int CardCollection::totalQty(int mvid) const { return item(mvid).totalQty(); }
int CardCollection::totalQty() const { return totalReg() + totalFoil(); }

// An item left with nothing in it is removed.
void CardCollection::setRegularQty(int mvid, int qty) {
  CardCollectionItem& it = mItems[mvid];
  it.regularQty = qty;
  if (it.isEmpty()) mItems.erase(mvid);
}

void CardCollection::setFoilQty(int mvid, int qty) {
  CardCollectionItem& it = mItems[mvid];
  it.foilQty = qty;
  if (it.isEmpty()) mItems.erase(mvid);
}

static const char* kColl2Header = "COLL2";

// A .coll2 file: the header line, then "mvid<TAB>regular<TAB>foil<TAB>notes" per card.
string CardCollection::serialize() const {
  string out = string(kColl2Header) + "\n";
  for (const auto& kv : mItems)
    out += std::to_string(kv.first) + "\t" + std::to_string(kv.second.regularQty) + "\t" +
           std::to_string(kv.second.foilQty) + "\t" + escapeText(kv.second.notes) + "\n";
  return out;
}

// The older plain form: "mvid,regular,foil" per card.
string CardCollection::serializeLegacy() const {
  string out;
  for (const auto& kv : mItems)
    out += std::to_string(kv.first) + "," + std::to_string(kv.second.regularQty) + "," +
           std::to_string(kv.second.foilQty) + "\n";
  return out;
}

// Reads either form; a line it cannot read is an error and leaves the collection as it was.
void CardCollection::deserialize(const string& src) {
  std::istringstream in(src);
  string line;
  bool current = false, first = true;
  map<int, CardCollectionItem> items;
  for (int lineNo = 1; std::getline(in, line); ++lineNo) {
    if (!line.empty() && line.back() == '\r') line.pop_back();
    if (first && line == kColl2Header) {
      current = true;
      first = false;
      continue;
    }
    first = false;
    if (trim(line).empty()) continue;
    vector<string> f = split(line, current ? '\t' : ',');
    if (f.size() < 2 || !isint(f[0]) || !isint(f[1]) || (f.size() > 2 && !isint(f[2])))
      throw std::runtime_error("collection line " + std::to_string(lineNo) + " cannot be read: " + line);
    CardCollectionItem& item = items[std::stoi(f[0])];
    item.regularQty = std::stoi(f[1]);
    item.foilQty = f.size() > 2 ? std::stoi(f[2]) : 0;
    if (current && f.size() > 3) item.notes = unescapeText(f[3]);
  }
  mItems.swap(items);
}

// Every printing of the name counts.
int totalQtyForName(CardCollection* coll, CardDatabase* db, const char* cardname) {
  if (!coll || !db) return 0;
  SearchCardResults all = db->findAllByName(cardname);
  int total = 0;
  for (int i = 0; i < all.count(); ++i) total += coll->totalQty(all.getMvid(i));
  return total;
}

void addDeck(CardCollection& coll, Deck& deck) {
  for (CardSet* part : {&deck.main(), &deck.sb()})
    for (const auto& kv : part->mCards) {
      const Card& c = kv.second;
      coll.setRegularQty(c.mvid(), coll.item(c.mvid()).regularQty + c.qty());
    }
}

// What the collection holds of each card (any printing) goes to remaining, the rest to missing;
// the main part takes from the collection before the sideboard.
void computeMissing(CardCollection& coll, CardDatabase& db, Deck& original, Deck& missing, Deck& remaining) {
  map<string, int> available;
  CardSet* outMissing[] = {&missing.main(), &missing.sb()};
  CardSet* outRemaining[] = {&remaining.main(), &remaining.sb()};
  CardSet* parts[] = {&original.main(), &original.sb()};
  for (int p = 0; p < 2; ++p)
    for (const auto& kv : parts[p]->mCards) {
      const Card& c = kv.second;
      if (!available.count(c.name())) available[c.name()] = totalQtyForName(&coll, &db, c.name().c_str());
      int have = std::min(c.qty(), available[c.name()]);
      available[c.name()] -= have;
      if (have > 0) outRemaining[p]->addCard(c, have);
      if (c.qty() > have) outMissing[p]->addCard(c, c.qty() - have);
    }
}

CollRow::CollRow() {}
CollRow::CollRow(const CollRow& o) = default;
CollRow::CollRow(const string& title, const string& param, const string& value)
    : mTitle(title), mParam(param), mValue(value) {}
string CollRow::getTitle() const { return mTitle; }
string CollRow::getParam() const { return mParam; }
string CollRow::getValue() const { return mValue; }

}
