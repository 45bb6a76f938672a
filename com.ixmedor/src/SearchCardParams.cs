/*
 * Wraps a native search-parameters object so managed code can build a card query. Callers set the
 * collection mode, limit, terms, sort order, page and similar options, and each call forwards the
 * held native pointer to the dbcrosswinPINVOKE layer. The public constructor allocates the native
 * object and makes this wrapper its owner, so Dispose or the finalizer deletes it. The internal
 * constructor can instead wrap a pointer owned elsewhere. After Dispose the pointer is zero, and
 * any later call passes that zero pointer on.
 */
namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class SearchCardParams : IDisposable {
  /// <summary>
  /// Native object handle. HandleRef keeps this wrapper reachable until each native call that uses
  /// it returns, so the finalizer cannot delete the object in the middle of a call.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object. Dispose clears it before deleting, so a
  /// second Dispose cannot free the object twice.
  /// </summary>
  protected bool swigCMemOwn;

  internal SearchCardParams(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets other wrappers pass this object to native calls. A null argument becomes a zero pointer
  /// instead of throwing NullReferenceException.
  /// </summary>
  internal static HandleRef getCPtr(SearchCardParams obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Handles wrappers that were never disposed explicitly. Dispose suppresses this finalizer once
  /// it has run.
  /// </summary>
  ~SearchCardParams() {
    Dispose();
  }

  /// <summary>
  /// Runs under a lock on this instance, so two threads calling Dispose cannot both delete the
  /// native object. A repeat call finds a zero handle and only suppresses finalization again. A
  /// borrowed pointer (owner flag false) is zeroed but never deleted.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_SearchCardParams(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Allocates a fresh native object and takes ownership, so this wrapper frees it on Dispose.
  /// </summary>
  public SearchCardParams() : this(dbcrosswinPINVOKE.new_SearchCardParams(), true) {
  }

  /// <summary>
  /// The enum crosses the native boundary as its int value and is cast back on read. An int that no
  /// enum member names still casts without an error.
  /// </summary>
  public SearchCollEnum searchColl {
    set {
      dbcrosswinPINVOKE.SearchCardParams_searchColl_set(swigCPtr, (int)value);
    } 
    get {
      return (SearchCollEnum)dbcrosswinPINVOKE.SearchCardParams_searchColl_get(swigCPtr);
    } 
  }

  public CardCollection coll {
    set {
      dbcrosswinPINVOKE.SearchCardParams_coll_set(swigCPtr, CardCollection.getCPtr(value));
    } 
    get {
      // The returned wrapper does not own the collection, so disposing it leaves the native object
      // alive. A zero pointer yields null.
      IntPtr cPtr = dbcrosswinPINVOKE.SearchCardParams_coll_get(swigCPtr);
      return (cPtr == IntPtr.Zero) ? null : new CardCollection(cPtr, false);
    } 
  }

  public bool isUniqueSets {
    set {
      dbcrosswinPINVOKE.SearchCardParams_isUniqueSets_set(swigCPtr, value);
    } 
    get {
      return dbcrosswinPINVOKE.SearchCardParams_isUniqueSets_get(swigCPtr);
    } 
  }

  public string serialize() {
    return dbcrosswinPINVOKE.SearchCardParams_serialize(swigCPtr);
  }

  public void deserialize(string input) {
    dbcrosswinPINVOKE.SearchCardParams_deserialize(swigCPtr, input);
    // A native error raised by this call is recorded rather than thrown across the boundary. This
    // check rethrows it here, so a bad input string surfaces as a managed exception.
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public void setLimit(int alimit) {
    dbcrosswinPINVOKE.SearchCardParams_setLimit(swigCPtr, alimit);
  }

  public void setFetchName(bool v) {
    dbcrosswinPINVOKE.SearchCardParams_setFetchName(swigCPtr, v);
  }

  public void setWhereClause(string s) {
    dbcrosswinPINVOKE.SearchCardParams_setWhereClause(swigCPtr, s);
    // Same pending-error check as deserialize, rethrowing a native failure for the given clause.
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public void addTerm(string term) {
    dbcrosswinPINVOKE.SearchCardParams_addTerm(swigCPtr, term);
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public void addSearch(string setname, string v) {
    dbcrosswinPINVOKE.SearchCardParams_addSearch(swigCPtr, setname, v);
  }

  public bool isSearchSet(string setname, string v) {
    return dbcrosswinPINVOKE.SearchCardParams_isSearchSet(swigCPtr, setname, v);
  }

  public void setExpansion(string exp) {
    dbcrosswinPINVOKE.SearchCardParams_setExpansion(swigCPtr, exp);
  }

  public void sortByCmc() {
    dbcrosswinPINVOKE.SearchCardParams_sortByCmc(swigCPtr);
  }

  public void sortByColor() {
    dbcrosswinPINVOKE.SearchCardParams_sortByColor(swigCPtr);
  }

  public void sortByName() {
    dbcrosswinPINVOKE.SearchCardParams_sortByName(swigCPtr);
  }

  public void sortByNumber() {
    dbcrosswinPINVOKE.SearchCardParams_sortByNumber(swigCPtr);
  }

  public void hideContent() {
    dbcrosswinPINVOKE.SearchCardParams_hideContent(swigCPtr);
  }

  public void showContent() {
    dbcrosswinPINVOKE.SearchCardParams_showContent(swigCPtr);
  }

  public void setUnique(bool v) {
    dbcrosswinPINVOKE.SearchCardParams_setUnique(swigCPtr, v);
  }

  public void setSearchName(string s) {
    dbcrosswinPINVOKE.SearchCardParams_setSearchName(swigCPtr, s);
  }

  public void setSearchText(string s) {
    dbcrosswinPINVOKE.SearchCardParams_setSearchText(swigCPtr, s);
  }

  public void searchCollNa() {
    dbcrosswinPINVOKE.SearchCardParams_searchCollNa(swigCPtr);
  }

  public void searchCollQty(CardCollection coll) {
    // This and the four methods below differ only in the native entry they call. Each passes the
    // collection's pointer, or zero when coll is null.
    dbcrosswinPINVOKE.SearchCardParams_searchCollQty(swigCPtr, CardCollection.getCPtr(coll));
  }

  public void searchCollQty4(CardCollection coll) {
    dbcrosswinPINVOKE.SearchCardParams_searchCollQty4(swigCPtr, CardCollection.getCPtr(coll));
  }

  public void searchCollNoQty(CardCollection coll) {
    dbcrosswinPINVOKE.SearchCardParams_searchCollNoQty(swigCPtr, CardCollection.getCPtr(coll));
  }

  public void searchCollNoQty4(CardCollection coll) {
    dbcrosswinPINVOKE.SearchCardParams_searchCollNoQty4(swigCPtr, CardCollection.getCPtr(coll));
  }

  public void searchCollFoilQty(CardCollection coll) {
    dbcrosswinPINVOKE.SearchCardParams_searchCollFoilQty(swigCPtr, CardCollection.getCPtr(coll));
  }

  public void setSearchColl(CardCollection coll, SearchCollEnum searchType) {
    // Takes the mode as an explicit enum, cast to int as in the searchColl property.
    dbcrosswinPINVOKE.SearchCardParams_setSearchColl(swigCPtr, CardCollection.getCPtr(coll), (int)searchType);
  }

  public int getPage() {
    // Reads the page number held in the native object, which setPage writes.
    return dbcrosswinPINVOKE.SearchCardParams_getPage(swigCPtr);
  }

  public void setPage(int page) {
    dbcrosswinPINVOKE.SearchCardParams_setPage(swigCPtr, page);
  }
}

}
