#include "Card.h"
#include "Api.h"
#include "CardList.h"

#include <algorithm>

namespace Decked {

Card::Card() {}
Card::Card(const Card& other) = default;

void Card::addManaSymbolPath(const string& m, const string& path) { mManaSymbols.emplace_back(m, path); }
int Card::getManaSymbolsCount() const { return (int)mManaSymbols.size(); }
string Card::getManaSymbol(int n) const {
  return n >= 0 && n < (int)mManaSymbols.size() ? mManaSymbols[n].first : "";
}
string Card::getManaSymbolPath(int n) const {
  return n >= 0 && n < (int)mManaSymbols.size() ? mManaSymbols[n].second : "";
}

bool Card::isEmpty() const { return row.mvid == 0; }
string Card::name() const { return row.name; }
string Card::text() const { return row.text; }
string Card::expansion() const { return row.expansion; }
string Card::power() const { return row.power; }
string Card::toughness() const { return row.toughness; }
string Card::type() const { return row.type; }
string Card::rarity() const { return row.rarity; }
string Card::manaCost() const { return row.manaCost; }
string Card::cardnumber() const { return row.number; }
int Card::cardnumberint() const { return std::atoi(row.number.c_str()); }
string Card::thumbMd5() const { return thumb.md5; }
string Card::thumbPath() const { return thumb.path; }
string Card::artMd5() const { return art.md5; }
string Card::artPath() const { return art.path; }
string Card::reverseMd5() const { return reverse.md5; }
string Card::reversePath() const { return reverse.path; }

string Card::manaSyms() const {
  ManaSymbols syms(row.manaCost.c_str());
  string out;
  for (int i = 0; i < syms.count(); ++i) out += syms.get(i);
  return out;
}

int Card::cmc() const { return row.cmc; }

string Card::typeAndPt() const {
  if (row.power.empty() && row.toughness.empty()) return row.type;
  return row.type + " " + row.power + "/" + row.toughness;
}

int Card::transformMvid() const { return row.otherMvid; }
string Card::specialType() const { return row.layout; }
bool Card::isNightSide() const { return row.side == "night"; }
bool Card::isDaySide() const { return row.side == "day"; }

static bool hasWord(const string& type, const char* word) { return type.find(word) != string::npos; }
bool Card::isCreature() const { return hasWord(row.type, "Creature"); }
bool Card::isLand() const { return hasWord(row.type, "Land"); }
bool Card::isArtifact() const { return hasWord(row.type, "Artifact"); }
bool Card::isInstant() const { return hasWord(row.type, "Instant"); }
bool Card::isSorcery() const { return hasWord(row.type, "Sorcery"); }
bool Card::isEnchantment() const { return hasWord(row.type, "Enchantment"); }
bool Card::isPlaneswalker() const { return hasWord(row.type, "Planeswalker"); }
bool Card::content_warning() const { return row.contentWarning; }
bool Card::isSplitCard() const { return row.layout == "split"; }
bool Card::isBasicLand() const { return hasWord(row.type, "Basic") && isLand(); }

int Card::colorOrder() const {
  if (isLand()) return isBasicLand() ? COLORORDER_BASICLAND : COLORORDER_LAND;
  if (row.colors.size() > 1) return COLORORDER_GOLD;
  switch (row.colors.empty() ? ' ' : row.colors[0]) {
    case 'W': return COLORORDER_WHITE;
    case 'U': return COLORORDER_BLUE;
    case 'B': return COLORORDER_BLACK;
    case 'R': return COLORORDER_RED;
    case 'G': return COLORORDER_GREEN;
    default: return COLORORDER_ARTIFACT;
  }
}

void Card::setQty(int qty) { mQty = qty; }
int Card::qty() const { return mQty; }
int Card::mvid() const { return row.mvid; }

bool Card::isFormatLegal(TournamentFormat fmt) const {
  static const char* names[] = {"standard", "modern", "extended", "edh", "legacy", "pauper", "pioneer", "historic"};
  if (fmt < 0 || fmt > TOUR_HISTORIC) return false;
  vector<string> legal = split(row.legal, ',');
  return std::find(legal.begin(), legal.end(), names[fmt]) != legal.end();
}

// CardColor and CardIDColor share their order: red, black, blue, white, green, none.
static bool hasColor(const string& colors, int clr) {
  static const char letters[] = {'R', 'B', 'U', 'W', 'G'};
  if (clr == COLOR_NONE) return colors.empty();
  return clr >= 0 && clr < 5 && colors.find(letters[clr]) != string::npos;
}
bool Card::isColor(CardColor clr) const { return hasColor(row.colors, clr); }
bool Card::isColorID(CardIDColor clr) const { return hasColor(row.colorId, clr); }
bool Card::prodMana(CardProdMana& mana) const {
  static const string order = "UWGRBCA";  // ManaType order; A is any colour
  bool any = false;
  for (int& m : mana.mana) m = 0;
  for (char l : row.prodMana) {
    size_t t = order.find(l);
    if (t != string::npos) {
      mana.mana[t] = 1;
      any = true;
    }
  }
  return any;
}

void Card::countColoredSymbols(int counts[5], int qty) const {
  static const string colors = "WUBRG";
  ManaSymbols syms(row.manaCost.c_str());
  for (int i = 0; i < syms.count(); ++i)
    for (char l : syms.get(i))
      if (colors.find(l) != string::npos) counts[colors.find(l)] += qty;
}

int Card::draftRating() const { return row.draftRating; }
bool Card::isMoneyRare() const { return row.moneyRare; }

DbCard2 DbCard2::INVALID_CARD;
DbCard2::DbCard2() : mvid(0) {}
bool DbCard2::isValid() const { return mvid > 0; }
void DbCard2::addManaSymbolPath(const string& s) { mManaSymbolPaths.push_back(s); }
int DbCard2::getManaSymbolsCount() const { return (int)mManaSymbolPaths.size(); }
string DbCard2::getManaSymbolPath(int n) const {
  return n >= 0 && n < (int)mManaSymbolPaths.size() ? mManaSymbolPaths[n] : "";
}

CardDraftRec::CardDraftRec() : rating(0) {}

CardProdMana::CardProdMana() : mana{} {}

const string ManaSymbols::MANA_X = "X";
const string ManaSymbols::MANA_SLASH = "/";

ManaSymbols::ManaSymbols(const char* s) {
  string cost = s ? s : "";
  for (size_t i = 0; i < cost.size(); ++i) {
    if (cost[i] == '{') {
      size_t end = cost.find('}', i);
      if (end == string::npos) break;
      mSymbols.push_back(cost.substr(i + 1, end - i - 1));
      i = end;
    } else if (cost[i] != ' ') {
      mSymbols.push_back(string(1, cost[i]));
    }
  }
}
int ManaSymbols::count() const { return (int)mSymbols.size(); }
string ManaSymbols::get(int i) const { return i >= 0 && i < (int)mSymbols.size() ? mSymbols[i] : ""; }

static string cardsBaseUrl() { return getArtBaseUrl().substr(0, getArtBaseUrl().rfind('/')); }

string CardUtils::gathererUrl(const Card& c) {
  return c.gathererUrl.empty() ? cardsBaseUrl() + "/cards/" + std::to_string(c.mvid()) : c.gathererUrl;
}
string CardUtils::imageSdUrl(const Card& c) { return getArtBaseUrl() + "/" + c.thumbPath(); }
string CardUtils::imageHdUrl(const Card& c) { return getArtBaseUrl() + "/" + c.artPath(); }
string CardUtils::cardSharkChartUrl(const Card& c) {
  return cardsBaseUrl() + "/pricechart/" + std::to_string(c.mvid()) + ".png";
}
// The deck's text in the address of the sharing page.
string CardUtils::shareDeckUrl(const string& name, const Deck& deck) {
  return cardsBaseUrl() + "/decks/share?name=" + escapeUrl(name) + "&deck=" + escapeUrl(DeckFormatter(deck).exportMtgoText());
}

SetIcon::SetIcon(const char* expansion, const char* rarity) {
  string exp = expansion ? expansion : "", rare = lower(rarity ? rarity : "");
  if (!rare.empty()) mNames.push_back(exp + "-" + rare + ".png");
  mNames.push_back(exp + ".png");
}
string SetIcon::filename() const { return mPos < mNames.size() ? mNames[mPos] : ""; }
bool SetIcon::next() {
  if (mPos < mNames.size()) ++mPos;
  return mPos < mNames.size();
}

}
