/*
 * Wraps a native pricer object behind a HandleRef so managed code can register price sources and
 * fetch prices through dbcrosswinPINVOKE calls. swigCMemOwn decides whether Dispose deletes the
 * native object. Either way, Dispose then zeroes the handle so any later call skips the delete.
 */
using System;
using System.Runtime.InteropServices;

namespace com.ixmedor {

  public class IPricerSystem : IDisposable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;

    internal IPricerSystem(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    /// <summary>
    /// A null wrapper maps to a zero handle instead of throwing, so native calls receive a null
    /// pointer.
    /// </summary>
    internal static HandleRef getCPtr(IPricerSystem obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~IPricerSystem() {
      Dispose();
    }

    public virtual void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            swigCMemOwn = false;
            dbcrosswinPINVOKE.delete_IPricerSystem(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
      }
    }

    public virtual void addPricer(CardPriceSource src) {
      dbcrosswinPINVOKE.IPricerSystem_addPricer(swigCPtr, CardPriceSource.getCPtr(src));
    }

    public virtual CardPrice fetchPrice(string sourceId, int mvid) {
      // The result is wrapped with ownership true, so disposing the returned CardPrice deletes its
      // native object. If the pending check throws, ret is left to its finalizer.
      CardPrice ret = new CardPrice(dbcrosswinPINVOKE.IPricerSystem_fetchPrice(swigCPtr, sourceId, mvid), true);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

  }
}
