namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class SearchOptionFilter : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SearchOptionFilter(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SearchOptionFilter obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SearchOptionFilter() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_SearchOptionFilter(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public void addRow(SearchOptionRow row) {
    // Only the row's native pointer is passed. This call leaves the managed row wrapper and its
    // ownership flag unchanged.
    dbcrosswinPINVOKE.SearchOptionFilter_addRow(swigCPtr, SearchOptionRow.getCPtr(row));
  }

  public int getRowCount() {
    return dbcrosswinPINVOKE.SearchOptionFilter_getRowCount(swigCPtr);
  }

  public SearchOptionRow getRow(int idx) {
    // The index is not range-checked here. A zero pointer returned natively is mapped to null just
    // below.
    IntPtr cPtr = dbcrosswinPINVOKE.SearchOptionFilter_getRow(swigCPtr, idx);
    return (cPtr == IntPtr.Zero) ? null : new SearchOptionRow(cPtr, false);
  }

  public SearchOptionFilter() : this(dbcrosswinPINVOKE.new_SearchOptionFilter(), true) {
  }
}

}
