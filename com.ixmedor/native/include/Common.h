// Shared includes, names and enums of the dbcrosswin core (namespace Decked).
#pragma once

#include <string>
#include <vector>
#include <map>
#include <set>

using std::string;
#ifndef SWIG
#include <deque>
#include <memory>
#include <mutex>
// Hidden from SWIG so that it keeps vector<...>/map<...> unqualified in its type names.
using std::vector;
using std::map;
using std::set;
#endif

namespace Decked {

// The C# enums of com.ixmedor read these by position: keep the order.
enum CardSortType {
  SORTBY_TYPE, SORTBY_TYPE2, SORTBY_COST, SORTBY_COLOR, SORTBY_COUNT, SORTBY_RARITY, SORTBY_SET,
  SORTBY_NAME, SORTBY_FORMAT_STANDARD, SORTBY_FORMAT_MODERN, SORTBY_FORMAT_EXTENDED,
  SORTBY_FORMAT_EDH, SORTBY_FORMAT_LEGACY, SORTBY_FORMAT_PAUPER, SORTBY_TEXT, SORTBY_COLL,
  SORTBY_FORMAT_PIONEER, SORTBY_FORMAT_HISTORIC
};
enum CardColor { COLOR_RED, COLOR_BLACK, COLOR_BLUE, COLOR_WHITE, COLOR_GREEN, COLOR_NONE };
enum CardIDColor { COLOR_ID_RED, COLOR_ID_BLACK, COLOR_ID_BLUE, COLOR_ID_WHITE, COLOR_ID_GREEN, COLOR_ID_NONE };
enum ManaType { MANA_TYPE_BLUE, MANA_TYPE_WHITE, MANA_TYPE_GREEN, MANA_TYPE_RED, MANA_TYPE_BLACK,
                MANA_TYPE_COLORLESS, MANA_TYPE_ANY };
enum ColorOrder { COLORORDER_WHITE = 1, COLORORDER_BLUE, COLORORDER_BLACK, COLORORDER_RED, COLORORDER_GREEN,
                  COLORORDER_GOLD, COLORORDER_ARTIFACT, COLORORDER_LAND, COLORORDER_BASICLAND };
enum TournamentFormat { TOUR_STANDARD, TOUR_MODERN, TOUR_EXTENDED, TOUR_EDH, TOUR_LEGACY, TOUR_PAUPER,
                        TOUR_PIONEER, TOUR_HISTORIC };
enum CardPriceStatus { PRICE_VALID, PRICE_STALE, PRICE_INVALID };
enum SearchCollEnum { SEARCH_COLL_NA, SEARCH_COLL_QTY, SEARCH_COLL_NO_QTY, SEARCH_COLL_FOIL_QTY,
                      SEARCH_COLL_NO_QTY_4, SEARCH_COLL_QTY_4, SEARCH_COLL_SETS };
enum TestGameLoc { TEST_GAME_LOC_HAND = 1, TEST_GAME_LOC_BATTLEFIELD = 2, TEST_GAME_LOC_GRAVEYARD = 4,
                   TEST_GAME_LOC_DECK = 8 };

}
