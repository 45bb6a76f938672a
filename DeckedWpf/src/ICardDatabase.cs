using System.Threading.Tasks;
using com.ixmedor;

namespace DeckedWpf {
    /// <summary>
    /// Work on the card database, run while no other work holds it.
    /// </summary>
    public delegate void LockDbDelegate(CardDatabase db);

    /// <summary>
    /// The card database as the pages use it.
    /// </summary>
    public interface ICardDatabase {
        void LockDb(LockDbDelegate dlg);
        Task<Card> LoadCardAsync(int mvid);
    }
}
