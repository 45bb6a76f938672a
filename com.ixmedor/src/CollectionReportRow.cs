/*
 * Wraps a native collection-report row: five string properties, a price, a card, and an integer
 * with a presence test. Every accessor forwards the row's handle to dbcrosswinPINVOKE. After each
 * string get or set, a pending native exception is checked and thrown. The price, card and integer
 * members make no such check.
 */
namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class CollectionReportRow : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CollectionReportRow(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CollectionReportRow obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CollectionReportRow() {
    Dispose();
  }

  /// <summary>
  /// Rows built with the public constructor own their native object and delete it here. Wrappers
  /// handed out by CollectionReportSection.getRow are created non-owning, so disposing them only
  /// clears the handle.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_CollectionReportRow(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public string searchCat {
    set {
      dbcrosswinPINVOKE.CollectionReportRow_searchCat_set(swigCPtr, value);
      // Setting null or an invalid string is reported through the pending-exception channel, so
      // the error surfaces on the set that caused it rather than later.
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = dbcrosswinPINVOKE.CollectionReportRow_searchCat_get(swigCPtr);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public string searchValue {
    set {
      dbcrosswinPINVOKE.CollectionReportRow_searchValue_set(swigCPtr, value);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = dbcrosswinPINVOKE.CollectionReportRow_searchValue_get(swigCPtr);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public string sectionId {
    set {
      dbcrosswinPINVOKE.CollectionReportRow_sectionId_set(swigCPtr, value);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = dbcrosswinPINVOKE.CollectionReportRow_sectionId_get(swigCPtr);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public string title {
    set {
      dbcrosswinPINVOKE.CollectionReportRow_title_set(swigCPtr, value);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = dbcrosswinPINVOKE.CollectionReportRow_title_get(swigCPtr);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public string setId {
    set {
      dbcrosswinPINVOKE.CollectionReportRow_setId_set(swigCPtr, value);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = dbcrosswinPINVOKE.CollectionReportRow_setId_get(swigCPtr);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public CardPrice price {
    set {
      // A null price is passed as a zero handle via getCPtr. No pending-exception check follows
      // this call, unlike the string setters.
      dbcrosswinPINVOKE.CollectionReportRow_price_set(swigCPtr, CardPrice.getCPtr(value));
    } 
    get {
      IntPtr cPtr = dbcrosswinPINVOKE.CollectionReportRow_price_get(swigCPtr);
      // Each get builds a new wrapper with cMemoryOwn false. Two reads give two distinct C#
      // objects for one native pointer, and disposing either frees nothing. A zero pointer comes
      // back as null.
      CardPrice ret = (cPtr == IntPtr.Zero) ? null : new CardPrice(cPtr, false);
      return ret;
    } 
  }

  public Card card {
    set {
      dbcrosswinPINVOKE.CollectionReportRow_card_set(swigCPtr, Card.getCPtr(value));
    } 
    get {
      IntPtr cPtr = dbcrosswinPINVOKE.CollectionReportRow_card_get(swigCPtr);
      // The card getter follows the same pattern as price: a non-owning wrapper, or null for a
      // zero pointer.
      Card ret = (cPtr == IntPtr.Zero) ? null : new Card(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// hasValue(), value() and setValue() are separate native calls with no pending-exception check.
  /// Callers that need both facts must make two calls.
  /// </summary>
  public bool hasValue() {
    bool ret = dbcrosswinPINVOKE.CollectionReportRow_hasValue(swigCPtr);
    return ret;
  }

  public int value() {
    int ret = dbcrosswinPINVOKE.CollectionReportRow_value(swigCPtr);
    return ret;
  }

  public void setValue(int v) {
    dbcrosswinPINVOKE.CollectionReportRow_setValue(swigCPtr, v);
  }

  /// <summary>
  /// The only public constructor; the new row owns its native object until Dispose or finalization.
  /// </summary>
  public CollectionReportRow() : this(dbcrosswinPINVOKE.new_CollectionReportRow(), true) {
  }

}

}
