// Lists and sets of cards, and the deck made of two sets.
#pragma once
#include "Card.h"

namespace Decked {

class DbSystem;
class CardSetIterator;

// A named, ordered list of cards, each with its quantity.
class CardList {
public:
  CardList();
  CardList(const CardList& cl);
  string name() const;
  void setName(const string& name);
  void copy(const CardList& cl);
  void addCard(const Card& card);
  void addCardAt(const Card& card, int idx);
  void addList(const CardList& l);
  void removeAt(int idx);
  void removeAll();
  int count() const;
  int qty() const;
  Card& card(int pos);
  int idxOfMvid(int mvid) const;
  void standardSort();
  void sortByName();
  void shuffle();
#ifndef SWIG
  CardList& operator=(const CardList& cl) = default;
  vector<Card> mCards;
  string mName;
#endif
};

// Cards keyed by name, each with its quantity: a deck's main part or its sideboard.
class CardSet {
public:
  CardSet();
  CardSet(const CardSet& copy);
  bool isEmpty() const;
  bool addCard(const Card& card, int qty);
  void addAll(const CardSet& cs);
  void addList(const CardList& l);
  void removeCard(const string& name, int subtract);
  int cardQty(const string& name) const;
  void getCards(CardList& dest) const;
  CardList cards() const;
  int totalQty() const;
  void removeAll();
  CardSetIterator iterator() const;
#ifndef SWIG
  CardSet& operator=(const CardSet& cs) = default;
  map<string, Card> mCards;
#endif
};

class CardSetIterator {
public:
  CardSetIterator();
  CardSetIterator(map<string, Card>::const_iterator it, map<string, Card>::const_iterator end);
  bool hasNext() const;
  Card& next();
#ifndef SWIG
private:
  map<string, Card>::const_iterator mIt, mEnd;
  Card mCurrent;
#endif
};

// A deck: the main part, the sideboard and free notes.
class Deck {
public:
  Deck();
  CardSet& main();
  CardSet& sb();
  string notes() const;
  void setNotes(const string& notes);
#ifndef SWIG
  const CardSet& main() const { return mMain; }
  const CardSet& sb() const { return mSb; }
private:
  CardSet mMain, mSb;
  string mNotes;
#endif
};

// Writes a deck as text.
class DeckFormatter {
public:
  DeckFormatter(const Deck& deck);
  string exportMtgoText();
  string exportDec();
#ifndef SWIG
private:
  const Deck& mDeck;
#endif
};

// Reads deck text back into a deck, finding each card in the database.
class DeckLoader {
public:
  DeckLoader(Deck* deck, DbSystem* db);
  void loadDec(const string& text);
#ifndef SWIG
private:
  Deck* mDeck;
  DbSystem* mDb;
#endif
};

}
