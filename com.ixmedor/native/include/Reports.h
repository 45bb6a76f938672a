// Reports of a collection or deck priced from a source.
#pragma once
#include "Card.h"
#include "Pricing.h"

namespace Decked {

class SearchOptionsState;
class DbSystem;
class CardCollection;

class CollectionReportRow {
public:
  string searchCat;
  string searchValue;
  string sectionId;
  string title;
  string setId;
  CardPrice price;
  Card card;
  bool hasValue() const;
  int value() const;
  void setValue(int v);
  CollectionReportRow();
#ifndef SWIG
private:
  bool mHasValue = false;
  int mValue = 0;
#endif
};

class CollectionReportSection {
public:
  string sectionId;
  string title;
  CardPrice price;
  CollectionReportSection();
  CollectionReportSection(const string& id, const string& title);
  void addRow(const CollectionReportRow& row);
  int rowCount() const;
  CollectionReportRow* getRow(int i);
#ifndef SWIG
  vector<CollectionReportRow> mRows;
#endif
};

class CollectionReport {
public:
  CardPriceSource* priceSource;
  void addSection(const CollectionReportSection& section);
  int sectionCount() const;
  CollectionReportSection* getSection(int i);
  void apply(SearchOptionsState& state, const CollectionReportRow& row);
  static CollectionReport baseReport();
  CollectionReport();
#ifndef SWIG
  vector<CollectionReportSection> mSections;
#endif
};

// Generates a report of a collection priced from a given price source.
class CollectionReportGenerator {
public:
  CollectionReportGenerator();
  CardPriceSource* getPriceSource();
  CollectionReport generate(DbSystem* db, CardCollection* coll, CardPriceSource* priceSource);
#ifndef SWIG
private:
  CardPriceSource* mSource = nullptr;
#endif
};

}
