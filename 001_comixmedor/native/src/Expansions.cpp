#include "Expansions.h"
#include "Api.h"

namespace Decked {

CardExpansion::CardExpansion() {}
CardExpansion::CardExpansion(const string& aid, const string& atitle, const string& aorb, const string& aorbmd5)
    : mId(aid), mTitle(atitle), mOrb(aorb), mOrbMd5(aorbmd5) {}
string CardExpansion::getTitle() const { return mTitle; }
string CardExpansion::getId() const { return mId; }
string CardExpansion::getOrbPath() const { return mOrb; }
string CardExpansion::getOrbMd5() const { return mOrbMd5; }
string CardExpansion::getOrbUrl() const { return mOrb.empty() ? "" : getOrbBaseUrl() + "/" + mOrb; }
void CardExpansion::setIcon(const char* rarity, const char* path) { mIcons[rarity ? rarity : ""] = path ? path : ""; }

// The rarity's icon, else the default one.
string CardExpansion::getIcon(const char* rarity) const {
  auto it = mIcons.find(rarity ? rarity : "");
  return it != mIcons.end() ? it->second : getDefaultIcon();
}

string CardExpansion::getDefaultIcon() const {
  auto it = mIcons.find("");
  return it == mIcons.end() ? "" : it->second;
}

CardBlock::CardBlock() {}
CardBlock::CardBlock(const string& atitle) : mTitle(atitle) {}
string CardBlock::getTitle() const { return mTitle; }
int CardBlock::getExpansionCount() const { return (int)mExpansions.size(); }
CardExpansion* CardBlock::getExpansion(int i) {
  return i >= 0 && i < (int)mExpansions.size() ? &mExpansions[i] : nullptr;
}
void CardBlock::pushExpansion(const CardExpansion& c) { mExpansions.push_back(c); }

CardExpansionList::CardExpansionList() {}
int CardExpansionList::getBlockCount() const { return (int)mBlocks.size(); }
CardBlock* CardExpansionList::getBlock(int i) { return i >= 0 && i < (int)mBlocks.size() ? &mBlocks[i] : nullptr; }

CardExpansion* CardExpansionList::getExpansionById(const char* id) {
  for (CardBlock& b : mBlocks)
    for (CardExpansion& e : b.mExpansions)
      if (e.getId() == (id ? id : "")) return &e;
  return nullptr;
}

bool CardExpansionList::parseSetList(const char*) { notYet("reading the set list (the card database work)"); }
CardExpansionList CardExpansionList::reverse() const { notYet("the set list (the card database work)"); }
CardExpansionList CardExpansionList::filter(const char*) const { notYet("the set list (the card database work)"); }

}
