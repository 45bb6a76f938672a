namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class Searcher : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal Searcher(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(Searcher obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Searcher() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_Searcher(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public SearchOptionsState searchState {
    set {
      // Setting null sends a zero pointer. The managed state wrapper passed in keeps its own
      // ownership.
      dbcrosswinPINVOKE.Searcher_searchState_set(swigCPtr, SearchOptionsState.getCPtr(value));
    } 
    get {
      IntPtr cPtr = dbcrosswinPINVOKE.Searcher_searchState_get(swigCPtr);
      return (cPtr == IntPtr.Zero) ? null : new SearchOptionsState(cPtr, false);
    } 
  }

  public string searchText {
    set {
      dbcrosswinPINVOKE.Searcher_searchText_set(swigCPtr, value);
      // Moving a string across the boundary can raise a native error, so both the setter and the
      // getter check for one and rethrow it.
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = dbcrosswinPINVOKE.Searcher_searchText_get(swigCPtr);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool isUnique {
    set {
      dbcrosswinPINVOKE.Searcher_isUnique_set(swigCPtr, value);
    } 
    get {
      return dbcrosswinPINVOKE.Searcher_isUnique_get(swigCPtr);
    } 
  }

  public SWIGTYPE_p_vectorT_Decked__SearchCardResults_p_t results {
    set {
      // As with searchState, only the pointer of the given wrapper is stored natively.
      dbcrosswinPINVOKE.Searcher_results_set(swigCPtr, SWIGTYPE_p_vectorT_Decked__SearchCardResults_p_t.getCPtr(value));
    } 
    get {
      IntPtr cPtr = dbcrosswinPINVOKE.Searcher_results_get(swigCPtr);
      return (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_vectorT_Decked__SearchCardResults_p_t(cPtr, false);
    } 
  }

  public CardCollection coll {
    set {
      dbcrosswinPINVOKE.Searcher_coll_set(swigCPtr, CardCollection.getCPtr(value));
    } 
    get {
      IntPtr cPtr = dbcrosswinPINVOKE.Searcher_coll_get(swigCPtr);
      return (cPtr == IntPtr.Zero) ? null : new CardCollection(cPtr, false);
    } 
  }

  /// <summary>
  /// Allocates and owns the native searcher. The pending-error check runs after this(...) has
  /// stored the pointer. If it throws, the wrapper already holds an owned pointer, which its
  /// finalizer deletes.
  /// </summary>
  public Searcher(SearchOptionsState state, string text, bool isUnique, CardCollection coll) : this(dbcrosswinPINVOKE.new_Searcher(SearchOptionsState.getCPtr(state), text, isUnique, CardCollection.getCPtr(coll)), true) {
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }
}

}
