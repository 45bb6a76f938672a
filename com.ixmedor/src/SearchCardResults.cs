namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class SearchCardResults : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SearchCardResults(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SearchCardResults obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SearchCardResults() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_SearchCardResults(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public SearchCardResults() : this(dbcrosswinPINVOKE.new_SearchCardResults(), true) {
  }

  public void clear() {
    // Empties the native result through the dbcrosswinPINVOKE layer. Nothing is cached on the
    // managed side, so later reads see the cleared state.
    dbcrosswinPINVOKE.SearchCardResults_clear(swigCPtr);
  }

  public void addString(string s) {
    dbcrosswinPINVOKE.SearchCardResults_addString(swigCPtr, s);
    // A native error raised while adding the string is rethrown here as a managed exception.
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public void addMvid(int mvid) {
    dbcrosswinPINVOKE.SearchCardResults_addMvid(swigCPtr, mvid);
  }

  public int getMvid(int i) {
    // The index goes to the native side without any managed range check.
    return dbcrosswinPINVOKE.SearchCardResults_getMvid(swigCPtr, i);
  }

  public int count() {
    return dbcrosswinPINVOKE.SearchCardResults_count(swigCPtr);
  }

  public int stringCount() {
    return dbcrosswinPINVOKE.SearchCardResults_stringCount(swigCPtr);
  }

  public string getString(int pos) {
    // The position is passed to native code unchecked, the same as in getMvid.
    return dbcrosswinPINVOKE.SearchCardResults_getString(swigCPtr, pos);
  }

  public bool hasNextPage() {
    return dbcrosswinPINVOKE.SearchCardResults_hasNextPage(swigCPtr);
  }

  public bool hasPrevPage() {
    return dbcrosswinPINVOKE.SearchCardResults_hasPrevPage(swigCPtr);
  }
}

}
