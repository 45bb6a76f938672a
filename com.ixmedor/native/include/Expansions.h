// Expansions (sets) grouped in blocks, as the card data's set list gives them.
#pragma once
#include "Common.h"

namespace Decked {

class CardExpansion {
public:
  CardExpansion();
  CardExpansion(const string& aid, const string& atitle, const string& aorb, const string& aorbmd5);
  string getTitle() const;
  string getId() const;
  string getOrbPath() const;
  string getOrbMd5() const;
  string getOrbUrl() const;
  void setIcon(const char* rarity, const char* path);
  string getIcon(const char* rarity) const;
  string getDefaultIcon() const;
#ifndef SWIG
private:
  string mId, mTitle, mOrb, mOrbMd5;
  map<string, string> mIcons;  // rarity -> icon file; "" is the default icon
#endif
};

class CardBlock {
public:
  CardBlock();
  CardBlock(const string& atitle);
  string getTitle() const;
  int getExpansionCount() const;
  CardExpansion* getExpansion(int i);
  void pushExpansion(const CardExpansion& c);
#ifndef SWIG
  string mTitle;
  vector<CardExpansion> mExpansions;
#endif
};

class CardExpansionList {
public:
  bool parseSetList(const char* doc);
  int getBlockCount() const;
  CardBlock* getBlock(int i);
  CardExpansion* getExpansionById(const char* id);
  CardExpansionList reverse() const;
  CardExpansionList filter(const char* txt) const;
  CardExpansionList();
#ifndef SWIG
  vector<CardBlock> mBlocks;
#endif
};

}
