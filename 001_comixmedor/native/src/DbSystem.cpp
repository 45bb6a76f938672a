#include "DbSystem.h"
#include "Api.h"

namespace Decked {

static const char* kDbWork = "the card data (the card database work)";

DbSystem::DbSystem() {}
string DbSystem::init(const char*, const char*, int, const char*) { notYet(kDbWork); }
DbDirUpdateInfo DbSystem::parseUpdateInfo(const char*) { notYet(kDbWork); }
int DbSystem::getDbDirVersion() const { return mDir.version; }
CardPriceSourceManager& DbSystem::getPriceSource() { return mPrices; }
string DbSystem::getSetIconPath(const char*) { notYet(kDbWork); }
string DbSystem::getSetIconPath(const char*, const char*) { notYet(kDbWork); }
string DbSystem::getManaSymbolPath(const char*) { notYet(kDbWork); }
string DbSystem::getPriceIconPath(const char*) { notYet(kDbWork); }
CardExpansionList& DbSystem::getExpList() { return mExpList; }
CardDatabase& DbSystem::getDb() { return mDb; }

string getSetIconPath(const char*, CardExpansionList*, const char*) { notYet(kDbWork); }
string getSetIconPath(const char*, CardExpansionList*, const char*, const char*) { notYet(kDbWork); }

FileCache::FileCache(const char* dir) : mDir(dir ? dir : "") {}
string FileCache::load(const char*) { notYet("the file cache (the card recognition work)"); }
string FileCache::save(const char*, int, const unsigned char*, const char*) {
  notYet("the file cache (the card recognition work)");
}

}
