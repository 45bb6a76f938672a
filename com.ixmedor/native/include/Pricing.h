// Price sources and card prices.
#pragma once
#include "Common.h"

namespace Decked {

class CardSinglePrice {
public:
  CardSinglePrice();
  CardSinglePrice(int cents, int qty);
  int cents;
  int qty;
  string link;
};

class CardPrice {
public:
  int mvid;
  CardSinglePrice regularPrice;
  CardSinglePrice foilPrice;
  string source;
  bool isStale;
  CardPrice();
  CardPrice(int mvid, const CardSinglePrice& reg, const CardSinglePrice& foil, const string& src);
  bool isValid() const;
  int foilApproxCents() const;
  bool isFoilApprox() const;
  static CardPrice invalid;
};

class CardPriceSource {
public:
  string sourceId;
  string name;
  string currency;
  string desc;
  string indexUrl;
  string iconPath;
  CardPriceSource();
};

class CardPriceSourceManager {
public:
  int sourceCount() const;
  CardPriceSource* getSource(int i);
  CardPriceSource* getSourceById(const char* sourceId);
  void add(const CardPriceSource& source);
  CardPriceSourceManager();
#ifndef SWIG
private:
  vector<CardPriceSource*> mSources;  // owned; pointers stay valid as sources are added
public:
  ~CardPriceSourceManager();
  CardPriceSourceManager(const CardPriceSourceManager&) = delete;
  CardPriceSourceManager& operator=(const CardPriceSourceManager&) = delete;
#endif
};

class IPricerSystem {
public:
  virtual ~IPricerSystem() {}
  virtual void addPricer(CardPriceSource* src) = 0;
  virtual CardPrice fetchPrice(const string& sourceId, int mvid) = 0;
};

// Prices cards from the sources' price indexes, downloaded through the host and kept in a
// cache folder.
class PricerSystem
#ifndef SWIG
  : public IPricerSystem
#endif
{
public:
  PricerSystem();
  void init(const string& folder);
  void addPricer(CardPriceSource* src);
  CardPrice fetchPrice(const string& sourceId, int mvid);
#ifndef SWIG
  // The price of a card at a source, which need not be registered.
  CardPrice price(CardPriceSource* src, int mvid);
private:
  struct Index;
  string mFolder;
  map<string, CardPriceSource*> mSources;
  map<string, std::shared_ptr<Index>> mIndexes;
  std::mutex mMutex;
  std::shared_ptr<Index> index(CardPriceSource* src);
#endif
};

}
