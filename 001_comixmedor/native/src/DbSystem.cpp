#include "DbSystem.h"
#include "Api.h"

#include <filesystem>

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
string FileCache::load(const char*) { notYet("the file cache (the card recognition work)"); }
string FileCache::save(const char*, int, const unsigned char*, const char*) {
  notYet("the file cache (the card recognition work)");
}

}
