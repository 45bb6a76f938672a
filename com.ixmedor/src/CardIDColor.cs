/*
 * Color identifiers, numbered from 0, in the same order as CardColor.
 */
namespace com.ixmedor {

public enum CardIDColor {
  COLOR_ID_RED,
  COLOR_ID_BLACK,
  COLOR_ID_BLUE,
  COLOR_ID_WHITE,
  COLOR_ID_GREEN,
  COLOR_ID_NONE
}

}
