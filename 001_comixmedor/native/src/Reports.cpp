#include "Reports.h"
#include "Api.h"

namespace Decked {

CollectionReportRow::CollectionReportRow() {}
bool CollectionReportRow::hasValue() const { return mHasValue; }
int CollectionReportRow::value() const { return mValue; }
void CollectionReportRow::setValue(int v) {
  mValue = v;
  mHasValue = true;
}

CollectionReportSection::CollectionReportSection() {}
CollectionReportSection::CollectionReportSection(const string& id, const string& title) : sectionId(id), title(title) {}
void CollectionReportSection::addRow(const CollectionReportRow& row) { mRows.push_back(row); }
int CollectionReportSection::rowCount() const { return (int)mRows.size(); }
CollectionReportRow* CollectionReportSection::getRow(int i) {
  return i >= 0 && i < (int)mRows.size() ? &mRows[i] : nullptr;
}

CollectionReport::CollectionReport() : priceSource(nullptr) {}
void CollectionReport::addSection(const CollectionReportSection& section) { mSections.push_back(section); }
int CollectionReport::sectionCount() const { return (int)mSections.size(); }
CollectionReportSection* CollectionReport::getSection(int i) {
  return i >= 0 && i < (int)mSections.size() ? &mSections[i] : nullptr;
}
void CollectionReport::apply(SearchOptionsState&, const CollectionReportRow&) { notYet("reports (the prices and reports work)"); }
CollectionReport CollectionReport::baseReport() { notYet("reports (the prices and reports work)"); }

CollectionReportGenerator::CollectionReportGenerator() {}
CardPriceSource* CollectionReportGenerator::getPriceSource() { return mSource; }
CollectionReport CollectionReportGenerator::generate(DbSystem*, CardCollection*, CardPriceSource*) {
  notYet("reports (the prices and reports work)");
}

string exportToCsv(CardCollection*, DbSystem*, CardPriceSource*) { notYet("CSV export (the prices and reports work)"); }
CollectionReport priceDeck(Deck&, DbSystem*, CardPriceSource*, CardCollection*) {
  notYet("pricing a deck (the prices and reports work)");
}
string buyDeckUrl(CardPriceSource*, Deck*) { notYet("buying a deck (the prices and reports work)"); }

}
