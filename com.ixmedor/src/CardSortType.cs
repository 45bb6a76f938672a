/*
 * Keys for ordering cards, numbered from 0 in declaration order, so SORTBY_FORMAT_PIONEER is 16.
 */
namespace com.ixmedor {

public enum CardSortType {
  SORTBY_TYPE,
  SORTBY_TYPE2,
  SORTBY_COST,
  SORTBY_COLOR,
  SORTBY_COUNT,
  SORTBY_RARITY,
  SORTBY_SET,
  SORTBY_NAME,
  SORTBY_FORMAT_STANDARD,
  SORTBY_FORMAT_MODERN,
  SORTBY_FORMAT_EXTENDED,
  SORTBY_FORMAT_EDH,
  SORTBY_FORMAT_LEGACY,
  SORTBY_FORMAT_PAUPER,
  SORTBY_TEXT,
  SORTBY_COLL,
  SORTBY_FORMAT_PIONEER,
  SORTBY_FORMAT_HISTORIC
}

}
