/*
 * Color ranks for sorting; numbering starts at 1, so 0 matches none.
 */
namespace com.ixmedor {

public enum ColorOrder {
  COLORORDER_WHITE = 1,
  COLORORDER_BLUE,
  COLORORDER_BLACK,
  COLORORDER_RED,
  COLORORDER_GREEN,
  COLORORDER_GOLD,
  COLORORDER_ARTIFACT,
  COLORORDER_LAND,
  COLORORDER_BASICLAND
}

}
