#include "Expansions.h"
#include "Api.h"
#include "Recognition.h"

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

// The set list: {"blocks": [{"title", "expansions": [{"id", "title", "orb", "orbmd5", "icon",
// "icons": {rarity: file}}]}]}.
bool CardExpansionList::parseSetList(const char* doc) {
  JsonReader json(string(doc ? doc : ""));
  JsonReader blocks = json.get("blocks");
  if (!json.isValid() || blocks.size() == 0) return false;
  mBlocks.clear();
  for (int b = 0; b < blocks.size(); ++b) {
    JsonReader jb = blocks.at(b);
    CardBlock block(jb.str("title"));
    JsonReader exps = jb.get("expansions");
    for (int e = 0; e < exps.size(); ++e) {
      JsonReader je = exps.at(e);
      CardExpansion exp(je.str("id"), je.str("title"), je.str("orb"), je.str("orbmd5"));
      exp.setIcon("", je.str("icon").c_str());
      JsonReader icons = je.get("icons");
      for (const string& rarity : icons.keys()) exp.setIcon(rarity.c_str(), icons.str(rarity.c_str()).c_str());
      block.pushExpansion(exp);
    }
    mBlocks.push_back(block);
  }
  return true;
}

CardExpansionList CardExpansionList::reverse() const {
  CardExpansionList out;
  out.mBlocks.assign(mBlocks.rbegin(), mBlocks.rend());
  return out;
}

// The expansions whose title or id holds txt, in blocks that keep at least one.
CardExpansionList CardExpansionList::filter(const char* txt) const {
  string t = lower(txt ? txt : "");
  CardExpansionList out;
  for (const CardBlock& b : mBlocks) {
    CardBlock kept(b.mTitle);
    for (const CardExpansion& e : b.mExpansions)
      if (lower(e.getTitle()).find(t) != string::npos || lower(e.getId()).find(t) != string::npos) kept.pushExpansion(e);
    if (kept.getExpansionCount() > 0) out.mBlocks.push_back(kept);
  }
  return out;
}

}
