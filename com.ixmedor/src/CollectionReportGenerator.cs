/*
 * Wraps a native report generator whose generate call turns a DbSystem, a CardCollection and a
 * CardPriceSource into a new CollectionReport. The report comes back as an owning wrapper, so
 * disposing it deletes the native report. getPriceSource returns a non-owning wrapper, or null for
 * a zero pointer.
 */
namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

/**
 * Generates a report of a collection priced from a given price source.
 */
public class CollectionReportGenerator : System.IDisposable {
  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(CollectionReportGenerator obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        // Only an owning wrapper deletes the native generator; a borrowed one just drops its
        // handle.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_CollectionReportGenerator(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public CollectionReportGenerator() : this(dbcrosswinPINVOKE.new_CollectionReportGenerator(), true) {
  }

  public CardPriceSource getPriceSource() {
    global::System.IntPtr cPtr = dbcrosswinPINVOKE.CollectionReportGenerator_getPriceSource(swigCPtr);
    return (cPtr == global::System.IntPtr.Zero) ? null : new CardPriceSource(cPtr, false);
  }

  /// <summary>
  /// Null arguments are sent as zero pointers through getCPtr. The new report is wrapped with
  /// ownership true.
  /// </summary>
  public CollectionReport generate(DbSystem db, CardCollection coll, CardPriceSource priceSource) {
    CollectionReport ret = new CollectionReport(dbcrosswinPINVOKE.CollectionReportGenerator_generate(swigCPtr, DbSystem.getCPtr(db), CardCollection.getCPtr(coll), CardPriceSource.getCPtr(priceSource)), true);
    return ret;
  }

  /// <summary>
  /// HandleRef(this, ...) keeps this wrapper reachable during each native call that uses it.
  /// </summary>
  internal CollectionReportGenerator(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  ~CollectionReportGenerator() {
    Dispose();
  }

  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;
}

}
