namespace com.ixmedor {

/// <summary>
/// Positional from 0; new formats go at the end to keep existing values.
/// </summary>
public enum TournamentFormat {
  TOUR_STANDARD,
  TOUR_MODERN,
  TOUR_EXTENDED,
  TOUR_EDH,
  TOUR_LEGACY,
  TOUR_PAUPER,
  TOUR_PIONEER,
  TOUR_HISTORIC
}

}
