/*
 * Card locations, each a separate bit value: 1, 2, 4 and 8.
 */
namespace com.ixmedor {

public enum TestGameLoc {
  TEST_GAME_LOC_HAND = 1,
  TEST_GAME_LOC_BATTLEFIELD = 2,
  TEST_GAME_LOC_GRAVEYARD = 4,
  TEST_GAME_LOC_DECK = 8
}

}
