/*
 * Card colors, numbered from 0 in declaration order, red first.
 */
namespace com.ixmedor {

public enum CardColor {
  COLOR_RED,
  COLOR_BLACK,
  COLOR_BLUE,
  COLOR_WHITE,
  COLOR_GREEN,
  COLOR_NONE
}

}
