#include "Pricing.h"
#include "Api.h"
#include "Recognition.h"

#include <filesystem>

namespace Decked {

CardSinglePrice::CardSinglePrice() : cents(0), qty(0) {}
CardSinglePrice::CardSinglePrice(int cents, int qty) : cents(cents), qty(qty) {}

CardPrice CardPrice::invalid;
CardPrice::CardPrice() : mvid(0), isStale(false) {}
CardPrice::CardPrice(int mvid, const CardSinglePrice& reg, const CardSinglePrice& foil, const string& src)
    : mvid(mvid), regularPrice(reg), foilPrice(foil), source(src), isStale(false) {}
bool CardPrice::isValid() const { notYet("prices (the prices and reports work)"); }
int CardPrice::foilApproxCents() const { notYet("prices (the prices and reports work)"); }
bool CardPrice::isFoilApprox() const { notYet("prices (the prices and reports work)"); }

CardPriceSource::CardPriceSource() {}

CardPriceSourceManager::CardPriceSourceManager() {}
CardPriceSourceManager::~CardPriceSourceManager() {
  for (CardPriceSource* s : mSources) delete s;
}
int CardPriceSourceManager::sourceCount() const { return (int)mSources.size(); }
CardPriceSource* CardPriceSourceManager::getSource(int i) {
  return i >= 0 && i < (int)mSources.size() ? mSources[i] : nullptr;
}
CardPriceSource* CardPriceSourceManager::getSourceById(const char* sourceId) {
  for (CardPriceSource* s : mSources)
    if (s->sourceId == (sourceId ? sourceId : "")) return s;
  return nullptr;
}
void CardPriceSourceManager::add(const CardPriceSource& source) { mSources.push_back(new CardPriceSource(source)); }

PricerSystem::PricerSystem() {}
void PricerSystem::init(const string& folder) { mFolder = folder; }
void PricerSystem::addPricer(CardPriceSource* src) {
  std::lock_guard<std::mutex> lock(mMutex);
  if (src) mSources[src->sourceId] = src;
}
CardPrice PricerSystem::fetchPrice(const string&, int) { notYet("prices (the prices and reports work)"); }

string formatCents(const CardPriceSource*, int) { notYet("prices (the prices and reports work)"); }
// The pricing file: {"sources": [{"id", "name", "currency", "desc", "index", "icon"}]}; each icon
// is a file under iconBasePath.
bool parsePricingJson(const string& src, const string& iconBasePath, CardPriceSourceManager& dest) {
  JsonReader json(src);
  JsonReader sources = json.get("sources");
  if (!json.isValid()) return false;
  for (int i = 0; i < sources.size(); ++i) {
    JsonReader js = sources.at(i);
    CardPriceSource s;
    s.sourceId = js.str("id");
    s.name = js.str("name");
    s.currency = js.str("currency");
    s.desc = js.str("desc");
    s.indexUrl = js.str("index");
    string icon = js.str("icon");
    s.iconPath = icon.empty() ? "" : (std::filesystem::u8path(iconBasePath) / std::filesystem::u8path(icon)).u8string();
    dest.add(s);
  }
  return true;
}

}
