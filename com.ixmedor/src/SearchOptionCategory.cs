namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class SearchOptionCategory : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SearchOptionCategory(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SearchOptionCategory obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SearchOptionCategory() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_SearchOptionCategory(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public SearchOptionCategory() : this(dbcrosswinPINVOKE.new_SearchOptionCategory__SWIG_0(), true) {
  }

  /// <summary>
  /// Creates and owns a native category from an id and a title. The parameterless form creates one
  /// without them.
  /// </summary>
  public SearchOptionCategory(string id, string title) : this(dbcrosswinPINVOKE.new_SearchOptionCategory__SWIG_1(id, title), true) {
  }

  public string getTitle() {
    return dbcrosswinPINVOKE.SearchOptionCategory_getTitle(swigCPtr);
  }

  public string getId() {
    return dbcrosswinPINVOKE.SearchOptionCategory_getId(swigCPtr);
  }

  public int getSectionCount() {
    return dbcrosswinPINVOKE.SearchOptionCategory_getSectionCount(swigCPtr);
  }

  public SearchOptionSection getSection(int idx) {
    // The index goes to native code unchecked, and the result is wrapped without a zero-pointer
    // test.
    return new SearchOptionSection(dbcrosswinPINVOKE.SearchOptionCategory_getSection(swigCPtr, idx), false);
  }

  public SearchOptionSection getSectionById(string id) {
    return new SearchOptionSection(dbcrosswinPINVOKE.SearchOptionCategory_getSectionById(swigCPtr, id), false);
  }

  public SearchOptionFilter filter(string searchStr) {
    // The caller owns the result: its Dispose or finalizer deletes the native filter, unlike the
    // section wrappers above.
    return new SearchOptionFilter(dbcrosswinPINVOKE.SearchOptionCategory_filter(swigCPtr, searchStr), true);
  }
}

}
