#include "Pricing.h"
#include "Api.h"
#include "Recognition.h"

#include <chrono>
#include <cstdio>
#include <cstdlib>
#include <filesystem>
#include <fstream>

namespace Decked {

CardSinglePrice::CardSinglePrice() : cents(0), qty(0) {}
CardSinglePrice::CardSinglePrice(int cents, int qty) : cents(cents), qty(qty) {}

CardPrice CardPrice::invalid;
CardPrice::CardPrice() : mvid(0), isStale(false) {}
CardPrice::CardPrice(int mvid, const CardSinglePrice& reg, const CardSinglePrice& foil, const string& src)
    : mvid(mvid), regularPrice(reg), foilPrice(foil), source(src), isStale(false) {}
bool CardPrice::isValid() const { return mvid > 0; }
// Without a foil price, a foil is taken at twice the regular price.
int CardPrice::foilApproxCents() const { return isFoilApprox() ? regularPrice.cents * 2 : foilPrice.cents; }
bool CardPrice::isFoilApprox() const { return foilPrice.cents <= 0 && regularPrice.cents > 0; }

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

// A source's price index: {"prices": {"<mvid>": {"regular": cents, "foil": cents, "link": url}}}.
struct PricerSystem::Index {
  JsonReader json;
  bool stale;
};

namespace {
const long long kStaleMs = 24LL * 3600 * 1000;  // an index a day old is downloaded again
}

PricerSystem::PricerSystem() {}

void PricerSystem::init(const string& folder) {
  std::lock_guard<std::mutex> lock(mMutex);
  mFolder = folder;
  mIndexes.clear();
}

void PricerSystem::addPricer(CardPriceSource* src) {
  std::lock_guard<std::mutex> lock(mMutex);
  if (src) mSources[src->sourceId] = src;
}

// The source's index: kept in memory, else read from the cache folder, downloaded again through
// the host when missing or stale; a stale copy (or no index) serves when the download fails, and is
// kept as a downloaded one is, so that the source is asked once.
std::shared_ptr<PricerSystem::Index> PricerSystem::index(CardPriceSource* src) {
  auto it = mIndexes.find(src->sourceId);
  if (it != mIndexes.end()) return it->second;
  namespace fs = std::filesystem;
  fs::path cache = fs::u8path(mFolder) / (slugify(src->sourceId) + ".json");
  string text = readFile(cache.u8string().c_str());
  std::error_code ec;
  auto age = fs::file_time_type::clock::now() - fs::last_write_time(cache, ec);
  bool stale = text.empty() || ec || std::chrono::duration_cast<std::chrono::milliseconds>(age).count() > kStaleMs;
  string body;
  if (stale && fetchUrl(src->indexUrl, body) && JsonReader(body).isValid()) {
    fs::create_directories(cache.parent_path(), ec);
    fs::path tmp = cache;
    tmp += ".tmp";
    { std::ofstream(tmp, std::ios::binary) << body; }
    fs::rename(tmp, cache, ec);
    text = body;
    stale = false;
  }
  auto idx = std::make_shared<Index>(Index{JsonReader(text), stale});
  mIndexes[src->sourceId] = idx;
  return idx;
}

CardPrice PricerSystem::price(CardPriceSource* src, int mvid) {
  if (!src) return CardPrice::invalid;
  std::shared_ptr<Index> idx;
  {
    std::lock_guard<std::mutex> lock(mMutex);
    idx = index(src);
  }
  JsonReader entry = idx->json.get("prices").get(std::to_string(mvid).c_str());
  if (entry.keys().empty()) return CardPrice::invalid;
  CardSinglePrice reg(entry.integer("regular"), 1), foil(entry.integer("foil"), 1);
  reg.link = foil.link = entry.str("link");
  CardPrice p(mvid, reg, foil, src->sourceId);
  p.isStale = idx->stale;
  return p;
}

CardPrice PricerSystem::fetchPrice(const string& sourceId, int mvid) {
  CardPriceSource* src;
  {
    std::lock_guard<std::mutex> lock(mMutex);
    auto it = mSources.find(sourceId);
    src = it == mSources.end() ? nullptr : it->second;
  }
  return price(src, mvid);
}

// Cents in the source's currency: 250 is "$2.50" in US dollars.
string formatCents(const CardPriceSource* source, int cents) {
  string cur = source ? source->currency : "";
  char amount[32];
  std::snprintf(amount, sizeof amount, "%d.%02d", std::abs(cents) / 100, std::abs(cents) % 100);
  string sign = cents < 0 ? "-" : "";
  if (cur == "USD") return sign + "$" + amount;
  if (cur == "EUR") return sign + "\u20ac" + amount;
  if (cur == "GBP") return sign + "\u00a3" + amount;
  return sign + amount + (cur.empty() ? "" : " " + cur);
}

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
