/*
 * Drives a native pricer: it is created by the parameterless constructor, set up from a folder by
 * init, given sources through addPricer, and queried with fetchPrice. The constructor owns the
 * native object. Dispose deletes it, and the finalizer calls Dispose if the wrapper is collected
 * undisposed.
 */
using System;
using System.Runtime.InteropServices;

namespace com.ixmedor {

  public class PricerSystem : IDisposable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;

    internal PricerSystem(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    internal static HandleRef getCPtr(PricerSystem obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~PricerSystem() {
      Dispose();
    }

    public virtual void Dispose() {
      lock(this) {
        // Testing the handle first makes repeated Dispose calls, including the finalizer's, do
        // nothing. Clearing swigCMemOwn before the delete limits it to one call.
        if(swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            swigCMemOwn = false;
            dbcrosswinPINVOKE.delete_PricerSystem(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
      }
    }

    public PricerSystem() : this(dbcrosswinPINVOKE.new_PricerSystem(), true) {
    }

    public void init(string folder) {
      dbcrosswinPINVOKE.PricerSystem_init(swigCPtr, folder);
      // init and fetchPrice rethrow pending native errors. addPricer does not check for them.
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    }

    public void addPricer(CardPriceSource src) {
      dbcrosswinPINVOKE.PricerSystem_addPricer(swigCPtr, CardPriceSource.getCPtr(src));
    }

    public CardPrice fetchPrice(string sourceId, int mvid) {
      CardPrice ret = new CardPrice(dbcrosswinPINVOKE.PricerSystem_fetchPrice(swigCPtr, sourceId, mvid), true);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

  }
}
