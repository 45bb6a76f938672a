namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class SearchOptionSection : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SearchOptionSection(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SearchOptionSection obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SearchOptionSection() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_SearchOptionSection(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public SearchOptionSection() : this(dbcrosswinPINVOKE.new_SearchOptionSection__SWIG_0(), true) {
  }

  /// <summary>
  /// Creates and owns a native section from an id and a title. The parameterless form passes
  /// neither.
  /// </summary>
  public SearchOptionSection(string id, string title) : this(dbcrosswinPINVOKE.new_SearchOptionSection__SWIG_1(id, title), true) {
  }

  public string getId() {
    return dbcrosswinPINVOKE.SearchOptionSection_getId(swigCPtr);
  }

  public string getTitle() {
    return dbcrosswinPINVOKE.SearchOptionSection_getTitle(swigCPtr);
  }

  public int getRowCount() {
    return dbcrosswinPINVOKE.SearchOptionSection_getRowCount(swigCPtr);
  }

  public SearchOptionRow getRow(int idx) {
    // The index goes to native code unchecked, and the returned pointer is wrapped whether or not
    // it is zero.
    return new SearchOptionRow(dbcrosswinPINVOKE.SearchOptionSection_getRow(swigCPtr, idx), false);
  }

  public SearchOptionRow getRowById(string id) {
    // The id is looked up natively. If the native side returns zero, the wrapper holds zero
    // instead of being null.
    return new SearchOptionRow(dbcrosswinPINVOKE.SearchOptionSection_getRowById(swigCPtr, id), false);
  }
}

}
