/*
 * Validity states of a card price, numbered 0 to 2.
 */
namespace com.ixmedor {

public enum CardPriceStatus {
  PRICE_VALID,
  PRICE_STALE,
  PRICE_INVALID
}

}
