/*
 * Holds a native draw-statistics object. setupDeck passes it a deck, a target mana producer and a
 * minimum and maximum draw, and pctForDraw reads back a percentage for one draw count. Every call
 * goes through the single handle swigCPtr, which Dispose deletes when owned and then zeroes.
 */
using System;
using System.Runtime.InteropServices;

namespace com.ixmedor {

  public class ManaDrawStats : IDisposable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;

    internal ManaDrawStats(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    internal static HandleRef getCPtr(ManaDrawStats obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~ManaDrawStats() {
      Dispose();
    }

    public virtual void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            swigCMemOwn = false;
            dbcrosswinPINVOKE.delete_ManaDrawStats(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
      }
    }

    public void setupDeck(Deck deck, CardProdMana target, int minDraw, int maxDraw) {
      dbcrosswinPINVOKE.ManaDrawStats_setupDeck(swigCPtr, Deck.getCPtr(deck), CardProdMana.getCPtr(target), minDraw, maxDraw);
      // Native-side errors are stored as pending and rethrown here as managed exceptions.
      // pctForDraw makes no such check.
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    }

    public double pctForDraw(int draw) {
      return dbcrosswinPINVOKE.ManaDrawStats_pctForDraw(swigCPtr, draw);
    }

    /// <summary>
    /// Creates a new native object and takes ownership, so Dispose deletes it.
    /// </summary>
    public ManaDrawStats() : this(dbcrosswinPINVOKE.new_ManaDrawStats(), true) {
    }

  }
}
