/*
 * Wraps one native card entry of a test game, exposing its id, its Card and its location. An
 * instance deletes the native object on Dispose or finalization only when it owns it; wrappers
 * handed out by TestGameState do not own theirs.
 */
namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class TestGameCard : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TestGameCard(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(TestGameCard obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TestGameCard() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Cleared before the delete, so a second Dispose, including the finalizer's, cannot free
          // the native object twice.
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_TestGameCard(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public TestGameCard() : this(dbcrosswinPINVOKE.new_TestGameCard__SWIG_0(), true) {
  }

  public TestGameCard(int aid, Card c) : this(dbcrosswinPINVOKE.new_TestGameCard__SWIG_1(aid, Card.getCPtr(c)), true) {
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public int cardId() {
    return dbcrosswinPINVOKE.TestGameCard_cardId(swigCPtr);
  }

  public Card card() {
    // Passed false, so the returned Card never frees the native card it points to.
    return new Card(dbcrosswinPINVOKE.TestGameCard_card(swigCPtr), false);
  }

  public TestGameLoc loc() {
    return (TestGameLoc)dbcrosswinPINVOKE.TestGameCard_loc(swigCPtr);
  }

}

}
