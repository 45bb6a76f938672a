// The installed card data ("dbdir") and everything opened from it.
#pragma once
#include "CardDatabase.h"
#include "Expansions.h"
#include "Pricing.h"

namespace Decked {

// An installed card-data folder.
struct DbDir {
  string path;   // "" when none was found
  int version;
  DbDir();
};

struct ImportDbDirResult {
  string error;  // "" on success
  string path;
  int version;
  ImportDbDirResult();
};

// What the update address offers.
struct DbDirUpdateInfo {
  bool hasUpdate;
  string source;
  int version;
  string md5;
  DbDirUpdateInfo();
};

class DbSystem {
public:
  DbSystem();
  string init(const char* baseDbDir, const char* installZip, int version, const char* md5);
  DbDirUpdateInfo parseUpdateInfo(const char* text);
  int getDbDirVersion() const;
  CardPriceSourceManager& getPriceSource();
  string getSetIconPath(const char* exp);
  string getSetIconPath(const char* exp, const char* rarity);
  string getManaSymbolPath(const char* m);
  string getPriceIconPath(const char* sourceId);
  CardExpansionList& getExpList();
  CardDatabase& getDb();
  // Prices cards from the sources of getPriceSource, with one cache for the program.
  PricerSystem& getPricer();
#ifndef SWIG
private:
  DbDir mDir;
  CardDatabase mDb;
  CardExpansionList mExpList;
  CardPriceSourceManager mPrices;
  PricerSystem mPricer;
#endif
};

// Downloaded files (card images, recognition models) kept under a folder by relative path.
class FileCache {
public:
  FileCache(const char* dir);
  string load(const char* relPath);
  string save(const char* relPath, int len, const unsigned char* loadmem_bytes, const char* md5);
#ifndef SWIG
private:
  string mDir;
#endif
};

}
