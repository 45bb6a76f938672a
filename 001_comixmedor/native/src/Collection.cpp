#include "Collection.h"
#include "Api.h"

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

string CardCollection::serialize() const { notYet("collection files (the collections and deck files work)"); }
string CardCollection::serializeLegacy() const { notYet("collection files (the collections and deck files work)"); }
void CardCollection::deserialize(const string&) { notYet("collection files (the collections and deck files work)"); }

CollRow::CollRow() {}
CollRow::CollRow(const CollRow& o) = default;
CollRow::CollRow(const string& title, const string& param, const string& value)
    : mTitle(title), mParam(param), mValue(value) {}
string CollRow::getTitle() const { return mTitle; }
string CollRow::getParam() const { return mParam; }
string CollRow::getValue() const { return mValue; }

}
