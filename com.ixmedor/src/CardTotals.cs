/*
 * Wraps a native totals object: add passes in a card with a quantity, sumTotal and total read
 * figures back, and reset clears it. Ownership and disposal follow swigCMemOwn, set by the
 * constructor.
 */
namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

/**
 * Utility class to total a list of cards.
 */
public class CardTotals : System.IDisposable {
  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(CardTotals obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_CardTotals(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public CardTotals() : this(dbcrosswinPINVOKE.new_CardTotals(), true) {
  }

  public int sumTotal() {
    return dbcrosswinPINVOKE.CardTotals_sumTotal(swigCPtr);
  }

  /// <summary>
  /// p and v are passed to native code unchanged, with no managed check.
  /// </summary>
  public int total(string p, string v) {
    return dbcrosswinPINVOKE.CardTotals_total(swigCPtr, p, v);
  }

  public void reset() {
    dbcrosswinPINVOKE.CardTotals_reset(swigCPtr);
  }

  /// <summary>
  /// Only add checks for a pending native exception, which is thrown after the native call returns.
  /// A null card goes through as a zero pointer.
  /// </summary>
  public void add(Card c, int qty) {
    dbcrosswinPINVOKE.CardTotals_add(swigCPtr, Card.getCPtr(c), qty);
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// With cMemoryOwn false, Dispose only zeroes the handle and leaves the native object alive.
  /// </summary>
  internal CardTotals(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  ~CardTotals() {
    Dispose();
  }

  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;
}

}
