using com.ixmedor;

namespace DeckedWpf {
    /// <summary>
    /// What a card camera set row asks of the page that lists it.
    /// </summary>
    public interface ICardCamExpOwner {
        bool IsExpSelected(CardExpansion exp);
        void SelectExp(CardExpansion exp);
        void UnselectExp(CardExpansion exp);
    }
}
