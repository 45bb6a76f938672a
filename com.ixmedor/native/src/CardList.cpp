#include "CardList.h"
#include "Api.h"
#include "DbSystem.h"

#include <algorithm>
#include <random>

namespace Decked {

CardList::CardList() {}
CardList::CardList(const CardList& cl) = default;
string CardList::name() const { return mName; }
void CardList::setName(const string& name) { mName = name; }
void CardList::copy(const CardList& cl) { *this = cl; }
void CardList::addCard(const Card& card) { mCards.push_back(card); }

void CardList::addCardAt(const Card& card, int idx) {
  idx = std::max(0, std::min(idx, (int)mCards.size()));
  mCards.insert(mCards.begin() + idx, card);
}

void CardList::addList(const CardList& l) { mCards.insert(mCards.end(), l.mCards.begin(), l.mCards.end()); }

void CardList::removeAt(int idx) {
  if (idx >= 0 && idx < (int)mCards.size()) mCards.erase(mCards.begin() + idx);
}

void CardList::removeAll() { mCards.clear(); }
int CardList::count() const { return (int)mCards.size(); }

int CardList::qty() const {
  int total = 0;
  for (const Card& c : mCards) total += c.qty();
  return total;
}

Card& CardList::card(int pos) { return mCards.at(pos); }

int CardList::idxOfMvid(int mvid) const {
  for (size_t i = 0; i < mCards.size(); ++i)
    if (mCards[i].mvid() == mvid) return (int)i;
  return -1;
}

void CardList::standardSort() {
  std::stable_sort(mCards.begin(), mCards.end(), [](const Card& a, const Card& b) {
    if (a.colorOrder() != b.colorOrder()) return a.colorOrder() < b.colorOrder();
    if (a.cmc() != b.cmc()) return a.cmc() < b.cmc();
    return a.name() < b.name();
  });
}

void CardList::sortByName() {
  std::stable_sort(mCards.begin(), mCards.end(), [](const Card& a, const Card& b) { return a.name() < b.name(); });
}

void CardList::shuffle() {
  static std::mt19937 rng{std::random_device{}()};
  static std::mutex rngMutex;
  std::lock_guard<std::mutex> lock(rngMutex);
  std::shuffle(mCards.begin(), mCards.end(), rng);
}

CardSet::CardSet() {}
CardSet::CardSet(const CardSet& copy) = default;
bool CardSet::isEmpty() const { return mCards.empty(); }

// A quantity that drops to zero or below removes the card.
bool CardSet::addCard(const Card& card, int qty) {
  if (card.name().empty()) return false;
  auto it = mCards.find(card.name());
  if (it == mCards.end()) {
    if (qty <= 0) return false;
    it = mCards.emplace(card.name(), card).first;
    it->second.setQty(qty);
  } else {
    it->second.setQty(it->second.qty() + qty);
  }
  if (it->second.qty() <= 0) mCards.erase(it);
  return true;
}

void CardSet::addAll(const CardSet& cs) {
  for (const auto& kv : cs.mCards) addCard(kv.second, kv.second.qty());
}

void CardSet::addList(const CardList& l) {
  for (const Card& c : l.mCards) addCard(c, c.qty());
}

void CardSet::removeCard(const string& name, int subtract) {
  auto it = mCards.find(name);
  if (it == mCards.end()) return;
  it->second.setQty(it->second.qty() - subtract);
  if (it->second.qty() <= 0) mCards.erase(it);
}

int CardSet::cardQty(const string& name) const {
  auto it = mCards.find(name);
  return it == mCards.end() ? 0 : it->second.qty();
}

void CardSet::getCards(CardList& dest) const {
  for (const auto& kv : mCards) dest.addCard(kv.second);
}

CardList CardSet::cards() const {
  CardList l;
  getCards(l);
  return l;
}

int CardSet::totalQty() const {
  int total = 0;
  for (const auto& kv : mCards) total += kv.second.qty();
  return total;
}

void CardSet::removeAll() { mCards.clear(); }
CardSetIterator CardSet::iterator() const { return CardSetIterator(mCards.begin(), mCards.end()); }

CardSetIterator::CardSetIterator() {}
CardSetIterator::CardSetIterator(map<string, Card>::const_iterator it, map<string, Card>::const_iterator end)
    : mIt(it), mEnd(end) {}
bool CardSetIterator::hasNext() const { return mIt != mEnd; }

Card& CardSetIterator::next() {
  mCurrent = mIt->second;
  ++mIt;
  return mCurrent;
}

Deck::Deck() {}
CardSet& Deck::main() { return mMain; }
CardSet& Deck::sb() { return mSb; }
string Deck::notes() const { return mNotes; }
void Deck::setNotes(const string& notes) { mNotes = notes; }

DeckFormatter::DeckFormatter(const Deck& deck) : mDeck(deck) {}

// "4 Name" lines, a blank line, then the sideboard's.
string DeckFormatter::exportMtgoText() {
  string out;
  for (const auto& kv : mDeck.main().mCards) out += std::to_string(kv.second.qty()) + " " + kv.first + "\n";
  if (!mDeck.sb().isEmpty()) out += "\n";
  for (const auto& kv : mDeck.sb().mCards) out += std::to_string(kv.second.qty()) + " " + kv.first + "\n";
  return out;
}

// "4 [SET] Name" lines, "SB: 2 [SET] Name" for the sideboard, and "// " lines of notes.
string DeckFormatter::exportDec() {
  string out;
  for (const string& line : split(mDeck.notes(), '\n')) out += "// " + line + "\n";
  for (const auto& kv : mDeck.main().mCards)
    out += std::to_string(kv.second.qty()) + " [" + kv.second.expansion() + "] " + kv.first + "\n";
  for (const auto& kv : mDeck.sb().mCards)
    out += "SB: " + std::to_string(kv.second.qty()) + " [" + kv.second.expansion() + "] " + kv.first + "\n";
  return out;
}

DeckLoader::DeckLoader(Deck* deck, DbSystem* db) : mDeck(deck), mDb(db) {}

// Reads what exportDec and exportMtgoText write. A blank line or a "Sideboard" line after main
// cards starts the sideboard; a name the card database does not know is skipped.
void DeckLoader::loadDec(const string& text) {
  CardDatabase& db = mDb->getDb();
  vector<string> notes;
  bool inSideboard = false, hadMain = false;
  for (string line : split(text, '\n')) {
    line = trim(line);
    if (startsWith(line, "//")) {
      notes.push_back(line.size() > 2 && line[2] == ' ' ? line.substr(3) : line.substr(2));
      continue;
    }
    if (line.empty() || lower(line) == "sideboard" || lower(line) == "sideboard:") {
      if (hadMain) inSideboard = true;
      continue;
    }
    bool sb = inSideboard;
    if (startsWith(line, "SB:")) {
      sb = true;
      line = trim(line.substr(3));
    }
    size_t sp = line.find(' ');
    string count = line.substr(0, sp);
    if (!count.empty() && (count.back() == 'x' || count.back() == 'X')) count.pop_back();
    if (sp == string::npos || !isint(count)) continue;
    string name = trim(line.substr(sp + 1)), set;
    if (startsWith(name, "[") && name.find(']') != string::npos) {
      set = name.substr(1, name.find(']') - 1);
      name = trim(name.substr(name.find(']') + 1));
    }
    Card card;
    bool found = (!set.empty() && db.findCardByNameAndSet(name.c_str(), set.c_str(), card)) ||
                 db.findCardByName(name.c_str(), card);
    if (!found) {
      log(LOGLEVEL_WARN, ("deck: no card named " + name).c_str());
      continue;
    }
    (sb ? mDeck->sb() : mDeck->main()).addCard(card, std::stoi(count));
    hadMain = hadMain || !sb;
  }
  if (!notes.empty()) {
    string joined;
    for (size_t i = 0; i < notes.size(); ++i) joined += (i ? "\n" : "") + notes[i];
    mDeck->setNotes(joined);
  }
}

}
