/*
 * Plain data holders that pair a match score with a card, one with the Card itself and one with
 * its UI row.
 */
using com.ixmedor;
using FirstFloor.ModernUI.Windows;
using FirstFloor.ModernUI.Windows.Controls;
using System.Windows;
using System.Windows.Controls;

namespace DeckedWpf {
  public class MatchResultItem {
    public Card Card;
    public double Score;
  }

  public class MatchCardUiRow {
    public UiCardRow UiCard { get; set; }
    public double Score { get; set; }
  }
}
