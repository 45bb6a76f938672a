#include "DbSystem.h"
#include "Api.h"

#include <atomic>
#include <filesystem>
#include <fstream>

namespace fs = std::filesystem;

namespace Decked {

static string existing(const string& path) {
  std::error_code ec;
  return !path.empty() && fs::is_regular_file(fs::u8path(path), ec) ? fs::absolute(fs::u8path(path), ec).u8string() : "";
}

DbSystem::DbSystem() {}

// Installs the bundled card data when none is installed or it is older than version, then opens it.
string DbSystem::init(const char* baseDbDir, const char* installZip, int version, const char* md5) {
  string base = baseDbDir ? baseDbDir : "";
  mDir = findDbDir(base.c_str());
  if (mDir.path.empty() || mDir.version < version) {
    string err = importDbDir(base.c_str(), installZip, md5);
    if (!err.empty()) return err;
    mDir = findDbDir(base.c_str());
  }
  string dbPath = getCardDatabasePath(mDir.path.c_str());
  if (!mDb.open(dbPath.c_str())) return "cannot open the card database " + dbPath;
  mDb.mDbDir = mDir.path;
  if (!mExpList.parseSetList(readFile(getSetListPath(mDir.path.c_str()).c_str()).c_str()))
    return "cannot read the set list of " + mDir.path;
  string pricing = readFile((fs::u8path(mDir.path) / "pricing.json").u8string().c_str());
  if (!parsePricingJson(pricing, (fs::u8path(mDir.path) / "icons").u8string(), mPrices))
    return "cannot read the pricing file of " + mDir.path;
  mPricer.init((fs::u8path(base) / "prices").u8string());
  for (int i = 0; i < mPrices.sourceCount(); ++i) mPricer.addPricer(mPrices.getSource(i));
  return "";
}

// Only an offered version newer than the installed one is an update.
DbDirUpdateInfo DbSystem::parseUpdateInfo(const char* text) {
  DbDirUpdateInfo info = Decked::parseUpdateInfo(text);
  info.hasUpdate = info.version > mDir.version;
  return info;
}

int DbSystem::getDbDirVersion() const { return mDir.version; }
CardPriceSourceManager& DbSystem::getPriceSource() { return mPrices; }
string DbSystem::getSetIconPath(const char* exp) { return Decked::getSetIconPath(mDir.path.c_str(), &mExpList, exp); }
string DbSystem::getSetIconPath(const char* exp, const char* rarity) {
  return Decked::getSetIconPath(mDir.path.c_str(), &mExpList, exp, rarity);
}
string DbSystem::getManaSymbolPath(const char* m) { return existing(Decked::getManaSymbolPath(mDir.path.c_str(), m)); }

string DbSystem::getPriceIconPath(const char* sourceId) {
  CardPriceSource* src = mPrices.getSourceById(sourceId);
  return src ? existing(src->iconPath) : "";
}

CardExpansionList& DbSystem::getExpList() { return mExpList; }
CardDatabase& DbSystem::getDb() { return mDb; }
PricerSystem& DbSystem::getPricer() { return mPricer; }

// The absolute path of the expansion's icon (for the rarity, else its default) when it exists.
string getSetIconPath(const char* basePath, CardExpansionList* expList, const char* exp) {
  CardExpansion* e = expList ? expList->getExpansionById(exp) : nullptr;
  string icon = e ? e->getDefaultIcon() : "";
  return icon.empty() ? "" : existing(getSetIconPath(basePath, icon.c_str()));
}

string getSetIconPath(const char* basePath, CardExpansionList* expList, const char* exp, const char* rarity) {
  CardExpansion* e = expList ? expList->getExpansionById(exp) : nullptr;
  string icon = e ? e->getIcon(rarity) : "";
  return icon.empty() ? "" : existing(getSetIconPath(basePath, icon.c_str()));
}

FileCache::FileCache(const char* dir) : mDir(dir ? dir : "") {}

// The absolute path of a cached file, or "" when it is not cached.
string FileCache::load(const char* relPath) { return existing((fs::u8path(mDir) / fs::u8path(relPath ? relPath : "")).u8string()); }

// Writes the bytes under relPath when their md5 is the one given (or none is given): into a file
// of this call's own, then renamed over the cached one, so a reader never sees half a file.
string FileCache::save(const char* relPath, int len, const unsigned char* loadmem_bytes, const char* md5) {
  if (md5 && *md5 && lower(Decked::md5(loadmem_bytes, len)) != lower(md5)) return "";
  fs::path dest = fs::u8path(mDir) / fs::u8path(relPath ? relPath : "");
  std::error_code ec;
  fs::create_directories(dest.parent_path(), ec);
  static std::atomic<long long> serial{0};
  fs::path tmp = dest;
  tmp += ".tmp" + std::to_string(ticksNow()) + "-" + std::to_string(serial++);
  {
    std::ofstream out(tmp, std::ios::binary);
    out.write(reinterpret_cast<const char*>(loadmem_bytes), len > 0 ? len : 0);
    if (!out) return "";
  }
  fs::rename(tmp, dest, ec);
  if (ec) {
    fs::remove(tmp, ec);
    return "";
  }
  return existing(dest.u8string());
}

}
