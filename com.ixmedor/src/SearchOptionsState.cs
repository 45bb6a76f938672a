namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class SearchOptionsState : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SearchOptionsState(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SearchOptionsState obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SearchOptionsState() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_SearchOptionsState(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public SWIGTYPE_p_mapT_std__string_setT_std__string_t_t getSettings() {
    // The result is not checked for a zero pointer before it is wrapped.
    return new SWIGTYPE_p_mapT_std__string_setT_std__string_t_t(dbcrosswinPINVOKE.SearchOptionsState_getSettings(swigCPtr), false);
  }

  public void addSearch(string setname, string v) {
    dbcrosswinPINVOKE.SearchOptionsState_addSearch(swigCPtr, setname, v);
  }

  public void removeSearch(string setname, string v) {
    // The two removeSearch overloads call different native entries. This one takes a set name and
    // a value, the one below only a set name.
    dbcrosswinPINVOKE.SearchOptionsState_removeSearch__SWIG_0(swigCPtr, setname, v);
  }

  public void removeSearch(string setname) {
    dbcrosswinPINVOKE.SearchOptionsState_removeSearch__SWIG_1(swigCPtr, setname);
  }

  public bool isSearchSet(string setname, string v) {
    return dbcrosswinPINVOKE.SearchOptionsState_isSearchSet(swigCPtr, setname, v);
  }

  public int selectedCount() {
    // The count is computed natively from the current state on each call. The managed side caches
    // nothing.
    return dbcrosswinPINVOKE.SearchOptionsState_selectedCount(swigCPtr);
  }

  public void apply(SearchOptionsState other) {
    // A null other becomes a zero pointer. A native error raised during apply is rethrown as a
    // managed exception.
    dbcrosswinPINVOKE.SearchOptionsState_apply(swigCPtr, SearchOptionsState.getCPtr(other));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public SearchOptionsState() : this(dbcrosswinPINVOKE.new_SearchOptionsState(), true) {
  }
}

}
