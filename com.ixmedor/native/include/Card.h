// One printing of a card as the card database gives it, and the small records around it.
#pragma once
#include "Common.h"

namespace Decked {

class Deck;
class CardProdMana;

// A file of the card data (an image): its path relative to the art base URL and the file cache,
// and its md5.
struct FileInfo {
  string path;
  string md5;
};

class Card {
public:
  string setTitle;
  FileInfo thumb;
  FileInfo art;
  FileInfo reverse;
  string gathererUrl;

  void addManaSymbolPath(const string& m, const string& path);
  int getManaSymbolsCount() const;
  string getManaSymbol(int n) const;
  string getManaSymbolPath(int n) const;

  Card();
  bool isEmpty() const;
  string name() const;
  string text() const;
  string expansion() const;
  string power() const;
  string toughness() const;
  string type() const;
  string rarity() const;
  string manaCost() const;
  string cardnumber() const;
  int cardnumberint() const;
  string thumbMd5() const;
  string thumbPath() const;
  string artMd5() const;
  string artPath() const;
  string reverseMd5() const;
  string reversePath() const;
  string manaSyms() const;
  int cmc() const;
  string typeAndPt() const;
  int transformMvid() const;
  string specialType() const;
  bool isNightSide() const;
  bool isDaySide() const;
  bool isCreature() const;
  bool isLand() const;
  bool isArtifact() const;
  bool isInstant() const;
  bool isSorcery() const;
  bool isEnchantment() const;
  bool isPlaneswalker() const;
  bool content_warning() const;
  bool isSplitCard() const;
  int colorOrder() const;
  void setQty(int qty);
  int qty() const;
  int mvid() const;
  bool isBasicLand() const;
  bool isFormatLegal(TournamentFormat fmt) const;
  bool isColor(CardColor clr) const;
  bool isColorID(CardIDColor clr) const;
  int draftRating() const;
  bool isMoneyRare() const;
  Card(const Card& other);

#ifndef SWIG
  Card& operator=(const Card& other) = default;

  // The database row, filled by CardDatabase.
  struct Row {
    int mvid = 0;
    string name, text, expansion, number, rarity, type, power, toughness, manaCost;
    int cmc = 0;
    string colors;      // letters of W U B R G
    string colorId;     // letters of W U B R G
    string layout;      // "normal", "split", "transform", ...
    int otherMvid = 0;  // the other face of a double-faced card
    string side;        // "day", "night" or ""
    string legal;       // comma-separated formats: standard,modern,...
    bool contentWarning = false;
    int draftRating = 0;
    bool moneyRare = false;
    string prodMana;    // mana the card produces, as letters (W U B R G C, A for any)
  };
  Row row;
  int mQty = 0;
  // The mana the card produces, by ManaType; false when it produces none.
  bool prodMana(CardProdMana& mana) const;
  // Adds qty for each coloured symbol of the cost to counts, indexed W U B R G.
  void countColoredSymbols(int counts[5], int qty) const;
  vector<std::pair<string, string>> mManaSymbols;
#endif
};

// A light card record.
class DbCard2 {
public:
  int mvid;
  string name;
  string cardset;
  string setTitle;
  string setIconPath;
  string typeLine;
  FileInfo thumb;
  FileInfo art;
  bool isValid() const;
  void addManaSymbolPath(const string& s);
  int getManaSymbolsCount() const;
  string getManaSymbolPath(int n) const;
  static DbCard2 INVALID_CARD;
  DbCard2();
#ifndef SWIG
  vector<string> mManaSymbolPaths;
#endif
};

class CardDraftRec {
public:
  int rating;
  string author;
  string writeup;
  CardDraftRec();
};

// The mana a card produces, indexed by ManaType.
class CardProdMana {
public:
  int mana[7];
  CardProdMana();
};

// The symbols of a mana cost: "{2}{W}{U/B}" gives "2", "W", "U/B".
class ManaSymbols {
public:
  static const string MANA_X;
  static const string MANA_SLASH;
  ManaSymbols(const char* s);
  int count() const;
  string get(int i) const;
#ifndef SWIG
private:
  vector<string> mSymbols;
#endif
};

// Addresses built from a card.
class CardUtils {
public:
  static string gathererUrl(const Card& c);
  static string imageSdUrl(const Card& c);
  static string imageHdUrl(const Card& c);
  static string cardSharkChartUrl(const Card& c);
  static string shareDeckUrl(const string& name, const Deck& deck);
};

// The icon file names to try for an expansion and rarity, most specific first.
class SetIcon {
public:
  SetIcon(const char* expansion, const char* rarity);
  string filename() const;
  bool next();
#ifndef SWIG
private:
  vector<string> mNames;
  size_t mPos = 0;
#endif
};

}
