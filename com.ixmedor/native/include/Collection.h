// The user's collection: regular and foil quantities per printing (mvid).
#pragma once
#include "Common.h"

namespace Decked {

class CardCollectionItem {
public:
  int regularQty;
  int foilQty;
  string notes;
  CardCollectionItem();
  bool isEmpty() const;
  int totalQty() const;
  static CardCollectionItem empty;
};

class CardCollection {
public:
  bool isEmpty() const;
  string serialize() const;
  string serializeLegacy() const;
  int totalReg() const;
  int totalFoil() const;
  void deserialize(const string& src);
  CardCollectionItem item(int mvid) const;
  bool contains(int mvid) const;
  bool containsFoil(int mvid) const;
  int totalQty(int mvid) const;
  void setRegularQty(int mvid, int qty);
  void setFoilQty(int mvid, int qty);
  int totalQty() const;
  CardCollection();
#ifndef SWIG
  map<int, CardCollectionItem> mItems;
#endif
};

// A (title, param, value) row.
class CollRow {
public:
  CollRow();
  CollRow(const CollRow& o);
  CollRow(const string& title, const string& param, const string& value);
  string getTitle() const;
  string getParam() const;
  string getValue() const;
#ifndef SWIG
private:
  string mTitle, mParam, mValue;
#endif
};

}
