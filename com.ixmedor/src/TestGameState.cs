/*
 * Wraps a native test game. init loads a Deck, and later calls read or change life, turn and card
 * locations. Calls that return a TestGameUpdateRec hand it over as owned, so disposing it frees
 * the native record. Card lookups return non-owning TestGameCard wrappers, or null when the native
 * side gives a zero pointer.
 */
namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class TestGameState : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TestGameState(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(TestGameState obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TestGameState() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_TestGameState(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public void init(Deck deck) {
    dbcrosswinPINVOKE.TestGameState_init(swigCPtr, Deck.getCPtr(deck));
    // An error left pending by the native call is rethrown here as a managed exception.
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool isMulligan() {
    return dbcrosswinPINVOKE.TestGameState_isMulligan(swigCPtr);
  }

  public int getLife() {
    return dbcrosswinPINVOKE.TestGameState_getLife(swigCPtr);
  }

  public void setLife(int l) {
    dbcrosswinPINVOKE.TestGameState_setLife(swigCPtr, l);
  }

  public int getTurn() {
    return dbcrosswinPINVOKE.TestGameState_getTurn(swigCPtr);
  }

  public void nextTurn() {
    dbcrosswinPINVOKE.TestGameState_nextTurn(swigCPtr);
  }

  public TestGameCard getCard(int cardid) {
    IntPtr cPtr = dbcrosswinPINVOKE.TestGameState_getCard(swigCPtr, cardid);
    // A zero pointer becomes null. The wrapper is non-owning, so disposing it never deletes the
    // native card.
    return (cPtr == IntPtr.Zero) ? null : new TestGameCard(cPtr, false);
  }

  public TestGameUpdateRec redraw() {
    // Owned (true): disposing or finalizing the record deletes its native object.
    return new TestGameUpdateRec(dbcrosswinPINVOKE.TestGameState_redraw(swigCPtr), true);
  }

  public TestGameUpdateRec mulligan() {
    return new TestGameUpdateRec(dbcrosswinPINVOKE.TestGameState_mulligan(swigCPtr), true);
  }

  public TestGameUpdateRec shuffleDeck() {
    return new TestGameUpdateRec(dbcrosswinPINVOKE.TestGameState_shuffleDeck(swigCPtr), true);
  }

  public int cardCount(TestGameLoc loc) {
    // The location goes across as its bit value, for example TEST_GAME_LOC_GRAVEYARD as 4.
    return dbcrosswinPINVOKE.TestGameState_cardCount(swigCPtr, (int)loc);
  }

  public TestGameCard cardAt(TestGameLoc loc, int idx) {
    IntPtr cPtr = dbcrosswinPINVOKE.TestGameState_cardAt(swigCPtr, (int)loc, idx);
    // Same null and ownership rules as getCard; idx is forwarded with no range check on this side.
    return (cPtr == IntPtr.Zero) ? null : new TestGameCard(cPtr, false);
  }

  public TestGameUpdateRec moveCard(int cardid, TestGameLoc dest, int destIdx) {
    return new TestGameUpdateRec(dbcrosswinPINVOKE.TestGameState_moveCard(swigCPtr, cardid, (int)dest, destIdx), true);
  }

  public TestGameUpdateRec drawCard() {
    return new TestGameUpdateRec(dbcrosswinPINVOKE.TestGameState_drawCard(swigCPtr), true);
  }

  public TestGameState() : this(dbcrosswinPINVOKE.new_TestGameState(), true) {
  }

}

}
