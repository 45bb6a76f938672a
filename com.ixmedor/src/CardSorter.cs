/*
 * Wraps a native card sorter so managed code can sort card lists and decks and read back the lists
 * and settings it holds. Every method forwards to a dbcrosswinPINVOKE entry point using the handle
 * in swigCPtr. Most calls that take a list, deck or database then throw any exception the native
 * side left pending. The sort type, text and collection live in native state and are read back
 * through the get methods. Whether Dispose frees native memory depends on swigCMemOwn, which is
 * fixed at construction.
 */
namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

/**
 * Helper to sort card lists.
 */
public class CardSorter : System.IDisposable {
  /// <summary>
  /// Returns the stored handle. When obj is null it returns a handle around IntPtr.Zero, so a null
  /// argument reaches native code as a zero pointer instead of throwing here.
  /// </summary>
  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(CardSorter obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  public virtual void Dispose() {
    // The lock serializes concurrent calls. After the first call the handle is zero, so later
    // calls skip straight to SuppressFinalize.
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          // The flag is cleared before the delete call, so the native object is deleted at most
          // once.
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_CardSorter(swigCPtr);
        }
        // The handle is zeroed whether or not this wrapper owned the object, so a borrowed wrapper
        // also stops using the pointer after Dispose.
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Creates a new native sorter and takes ownership, so Dispose or the finalizer deletes it.
  /// </summary>
  public CardSorter() : this(dbcrosswinPINVOKE.new_CardSorter(), true) {
  }

  /// <summary>
  /// The native call returns nothing. If it recorded an error, the pending exception is retrieved
  /// and thrown here, after the call has already run.
  /// </summary>
  public void sortListByRarity(CardList cl) {
    dbcrosswinPINVOKE.CardSorter_sortListByRarity(swigCPtr, CardList.getCPtr(cl));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public void sortListByType(CardList cl) {
    dbcrosswinPINVOKE.CardSorter_sortListByType(swigCPtr, CardList.getCPtr(cl));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public void sortListByColor(CardList cl) {
    dbcrosswinPINVOKE.CardSorter_sortListByColor(swigCPtr, CardList.getCPtr(cl));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public void sortListByCost(CardList cl) {
    dbcrosswinPINVOKE.CardSorter_sortListByCost(swigCPtr, CardList.getCPtr(cl));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public void sortDeckByColor(Deck cl) {
    dbcrosswinPINVOKE.CardSorter_sortDeckByColor(swigCPtr, Deck.getCPtr(cl));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public void sortDeckByCost(Deck deck) {
    dbcrosswinPINVOKE.CardSorter_sortDeckByCost(swigCPtr, Deck.getCPtr(deck));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public void sortDeckByType(Deck deck) {
    dbcrosswinPINVOKE.CardSorter_sortDeckByType(swigCPtr, Deck.getCPtr(deck));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public void sortDeckByName(Deck deck) {
    dbcrosswinPINVOKE.CardSorter_sortDeckByName(swigCPtr, Deck.getCPtr(deck));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public void sortDeckByRarity(Deck deck) {
    dbcrosswinPINVOKE.CardSorter_sortDeckByRarity(swigCPtr, Deck.getCPtr(deck));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public void sortDeckBySet(Deck deck) {
    dbcrosswinPINVOKE.CardSorter_sortDeckBySet(swigCPtr, Deck.getCPtr(deck));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The native int is cast without validation, so a value with no matching name still comes back
  /// as a CardSortType.
  /// </summary>
  public CardSortType getSortType() {
    return (CardSortType)dbcrosswinPINVOKE.CardSorter_getSortType(swigCPtr);
  }

  public void setSortType(CardSortType st) {
    dbcrosswinPINVOKE.CardSorter_setSortType(swigCPtr, (int)st);
  }

  public string getSortText() {
    return dbcrosswinPINVOKE.CardSorter_getSortText(swigCPtr);
  }

  public void setSortText(string txt) {
    dbcrosswinPINVOKE.CardSorter_setSortText(swigCPtr, txt);
  }

  /// <summary>
  /// Returns null for a zero pointer. Otherwise the wrapper is created with ownership false, so
  /// disposing it does not delete the native deck.
  /// </summary>
  public Deck getSortDeck() {
    global::System.IntPtr cPtr = dbcrosswinPINVOKE.CardSorter_getSortDeck(swigCPtr);
    return (cPtr == global::System.IntPtr.Zero) ? null : new Deck(cPtr, false);
  }

  public CardCollection getSortColl() {
    global::System.IntPtr cPtr = dbcrosswinPINVOKE.CardSorter_getSortColl(swigCPtr);
    return (cPtr == global::System.IntPtr.Zero) ? null : new CardCollection(cPtr, false);
  }

  public void setSortColl(CardCollection coll) {
    dbcrosswinPINVOKE.CardSorter_setSortColl(swigCPtr, CardCollection.getCPtr(coll));
  }

  public void sortDeck(CardDatabase db, Deck deck) {
    dbcrosswinPINVOKE.CardSorter_sortDeck(swigCPtr, CardDatabase.getCPtr(db), Deck.getCPtr(deck));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public int listCount() {
    return dbcrosswinPINVOKE.CardSorter_listCount(swigCPtr);
  }

  /// <summary>
  /// i is passed to native code without any managed range check. The returned wrapper does not own
  /// the list.
  /// </summary>
  public CardList list(int i) {
    return new CardList(dbcrosswinPINVOKE.CardSorter_list(swigCPtr, i), false);
  }

  public bool isSideboardList(int i) {
    return dbcrosswinPINVOKE.CardSorter_isSideboardList(swigCPtr, i);
  }

  public bool isMissingList(int i) {
    return dbcrosswinPINVOKE.CardSorter_isMissingList(swigCPtr, i);
  }

  /// <summary>
  /// The pending-exception check runs before ret is returned, so on a native error the integer
  /// result is discarded and an exception is thrown instead.
  /// </summary>
  public int flatten(CardList dest, int section, int row) {
    int ret = dbcrosswinPINVOKE.CardSorter_flatten(swigCPtr, CardList.getCPtr(dest), section, row);
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// HandleRef(this, ...) keeps this wrapper reachable until each native call using it completes.
  /// cMemoryOwn decides whether Dispose deletes the native object.
  /// </summary>
  internal CardSorter(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// Runs only when Dispose was never called, because Dispose suppresses finalization.
  /// </summary>
  ~CardSorter() {
    Dispose();
  }

  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;
}

}
