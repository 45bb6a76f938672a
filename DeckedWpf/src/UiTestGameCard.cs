/*
 * Shows a test-game card as a UI row by passing its card to the base row, and exposes the card's
 * id.
 */
using com.ixmedor;

namespace DeckedWpf {
  public class UiTestGameCard : UiCardRow {

    private com.ixmedor.TestGameCard mCard;

    public UiTestGameCard(com.ixmedor.TestGameCard card)
      : base(null, card.card())
    {
      mCard = card;
    }

    public int CardId {
      get {
        return mCard.cardId();
      }
    }
  }
}
