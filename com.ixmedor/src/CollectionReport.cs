/*
 * Wraps a native collection report built from sections and a price source. Sections are appended
 * with addSection and read back by index through sectionCount and getSection. apply passes a
 * SearchOptionsState and a CollectionReportRow to the native report. baseReport and the public
 * constructor return wrappers that own their native object. The priceSource getter and getSection
 * hand out non-owning wrappers whose Dispose deletes nothing.
 */
namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class CollectionReport : System.IDisposable {
  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(CollectionReport obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_CollectionReport(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public CardPriceSource priceSource {
    set {
      // Only the handle is passed; a null value becomes a zero pointer through getCPtr.
      dbcrosswinPINVOKE.CollectionReport_priceSource_set(swigCPtr, CardPriceSource.getCPtr(value));
    } 
    get {
      global::System.IntPtr cPtr = dbcrosswinPINVOKE.CollectionReport_priceSource_get(swigCPtr);
      return (cPtr == global::System.IntPtr.Zero) ? null : new CardPriceSource(cPtr, false);
    } 
  }

  public void addSection(CollectionReportSection section) {
    dbcrosswinPINVOKE.CollectionReport_addSection(swigCPtr, CollectionReportSection.getCPtr(section));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public int sectionCount() {
    return dbcrosswinPINVOKE.CollectionReport_sectionCount(swigCPtr);
  }

  /// <summary>
  /// Returns null when native code gives a zero pointer, so callers must test the result.
  /// </summary>
  public CollectionReportSection getSection(int i) {
    global::System.IntPtr cPtr = dbcrosswinPINVOKE.CollectionReport_getSection(swigCPtr, i);
    return (cPtr == global::System.IntPtr.Zero) ? null : new CollectionReportSection(cPtr, false);
  }

  /// <summary>
  /// A null state or row is sent as a zero pointer. Any error left pending by the native call is
  /// thrown after it returns.
  /// </summary>
  public void apply(SearchOptionsState state, CollectionReportRow row) {
    dbcrosswinPINVOKE.CollectionReport_apply(swigCPtr, SearchOptionsState.getCPtr(state), CollectionReportRow.getCPtr(row));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The caller owns the returned report; disposing it frees native memory at once, otherwise the
  /// finalizer deletes it.
  /// </summary>
  public static CollectionReport baseReport() {
    CollectionReport ret = new CollectionReport(dbcrosswinPINVOKE.CollectionReport_baseReport(), true);
    return ret;
  }

  public CollectionReport() : this(dbcrosswinPINVOKE.new_CollectionReport(), true) {
  }

  internal CollectionReport(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  ~CollectionReport() {
    Dispose();
  }

  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;
}

}
