/*
 * Collection search modes, numbered from 0 with SEARCH_COLL_NA first.
 */
namespace com.ixmedor {

public enum SearchCollEnum {
  SEARCH_COLL_NA,
  SEARCH_COLL_QTY,
  SEARCH_COLL_NO_QTY,
  SEARCH_COLL_FOIL_QTY,
  SEARCH_COLL_NO_QTY_4,
  SEARCH_COLL_QTY_4,
  SEARCH_COLL_SETS
}

}
