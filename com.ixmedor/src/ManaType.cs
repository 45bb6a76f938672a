/*
 * Mana types, numbered from 0, with blue first and ANY last.
 */
namespace com.ixmedor {

public enum ManaType {
  MANA_TYPE_BLUE,
  MANA_TYPE_WHITE,
  MANA_TYPE_GREEN,
  MANA_TYPE_RED,
  MANA_TYPE_BLACK,
  MANA_TYPE_COLORLESS,
  MANA_TYPE_ANY
}

}
