/*
 * Wraps a native report section with an id, title and price that collects CollectionReportRow
 * objects. Rows go in through addRow and come out by index through rowCount and getRow. getRow
 * returns non-owning wrappers, so disposing them leaves the section's rows alone. Disposing the
 * section object deletes the native section when this wrapper owns it.
 */
namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class CollectionReportSection : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CollectionReportSection(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CollectionReportSection obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CollectionReportSection() {
    Dispose();
  }

  /// <summary>
  /// Deletes the native section only when this wrapper owns it; the flag is cleared first so a
  /// later finalizer run cannot delete it again.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_CollectionReportSection(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public string sectionId {
    set {
      dbcrosswinPINVOKE.CollectionReportSection_sectionId_set(swigCPtr, value);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = dbcrosswinPINVOKE.CollectionReportSection_sectionId_get(swigCPtr);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public string title {
    set {
      dbcrosswinPINVOKE.CollectionReportSection_title_set(swigCPtr, value);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = dbcrosswinPINVOKE.CollectionReportSection_title_get(swigCPtr);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// The price getter returns a fresh non-owning wrapper on each read, or null for a zero pointer.
  /// The setter passes a zero handle for null and has no exception check.
  /// </summary>
  public CardPrice price {
    set {
      dbcrosswinPINVOKE.CollectionReportSection_price_set(swigCPtr, CardPrice.getCPtr(value));
    } 
    get {
      IntPtr cPtr = dbcrosswinPINVOKE.CollectionReportSection_price_get(swigCPtr);
      CardPrice ret = (cPtr == IntPtr.Zero) ? null : new CardPrice(cPtr, false);
      return ret;
    } 
  }

  public CollectionReportSection() : this(dbcrosswinPINVOKE.new_CollectionReportSection__SWIG_0(), true) {
  }

  /// <summary>
  /// Both strings go to the native constructor as given; a pending exception raised there is thrown
  /// after the wrapper has been set up as owner.
  /// </summary>
  public CollectionReportSection(string id, string title) : this(dbcrosswinPINVOKE.new_CollectionReportSection__SWIG_1(id, title), true) {
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Only the row's handle crosses over; the caller's CollectionReportRow keeps its own ownership
  /// flag. A null row becomes a zero handle, and any native error comes back as the pending
  /// exception thrown here.
  /// </summary>
  public void addRow(CollectionReportRow row) {
    dbcrosswinPINVOKE.CollectionReportSection_addRow(swigCPtr, CollectionReportRow.getCPtr(row));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public int rowCount() {
    int ret = dbcrosswinPINVOKE.CollectionReportSection_rowCount(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The index goes straight to the native call with no check on the C# side and no
  /// pending-exception check afterwards. A zero result becomes null; anything else is wrapped with
  /// cMemoryOwn false.
  /// </summary>
  public CollectionReportRow getRow(int i) {
    IntPtr cPtr = dbcrosswinPINVOKE.CollectionReportSection_getRow(swigCPtr, i);
    CollectionReportRow ret = (cPtr == IntPtr.Zero) ? null : new CollectionReportRow(cPtr, false);
    return ret;
  }

}

}
