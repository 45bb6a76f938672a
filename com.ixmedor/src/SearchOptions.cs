namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class SearchOptions : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SearchOptions(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SearchOptions obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SearchOptions() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_SearchOptions(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public static string CollChoiceId() {
    // Static, so the id is available before any SearchOptions instance exists.
    return dbcrosswinPINVOKE.SearchOptions_CollChoiceId();
  }

  public static string SortChoiceId() {
    return dbcrosswinPINVOKE.SearchOptions_SortChoiceId();
  }

  public SearchOptions() : this(dbcrosswinPINVOKE.new_SearchOptions(), true) {
  }

  public void setExpansionList(CardExpansionList list) {
    // Only the list's pointer is passed, and a null list becomes a zero pointer. The managed list
    // wrapper keeps its own ownership flag.
    dbcrosswinPINVOKE.SearchOptions_setExpansionList(swigCPtr, CardExpansionList.getCPtr(list));
  }

  public void init() {
    dbcrosswinPINVOKE.SearchOptions_init(swigCPtr);
  }

  public SearchOptionCategory getCategory(string catid) {
    // The category id is resolved natively. If the native side returns zero, the wrapper holds
    // zero rather than null.
    return new SearchOptionCategory(dbcrosswinPINVOKE.SearchOptions_getCategory(swigCPtr, catid), false);
  }

  public SearchOptionSection getCollSection() {
    // This and getSortSection return non-owning section wrappers, so disposing them leaves the
    // native sections in place.
    return new SearchOptionSection(dbcrosswinPINVOKE.SearchOptions_getCollSection(swigCPtr), false);
  }

  public SearchOptionSection getSortSection() {
    return new SearchOptionSection(dbcrosswinPINVOKE.SearchOptions_getSortSection(swigCPtr), false);
  }

  public SearchOptionCategory getlayouts() {
    // This and each getter below wrap a category returned by its own native entry, with ownership
    // left on the native side.
    return new SearchOptionCategory(dbcrosswinPINVOKE.SearchOptions_getlayouts(swigCPtr), false);
  }

  public SearchOptionCategory getGames() {
    return new SearchOptionCategory(dbcrosswinPINVOKE.SearchOptions_getGames(swigCPtr), false);
  }

  public SearchOptionCategory getExpansionCategory() {
    return new SearchOptionCategory(dbcrosswinPINVOKE.SearchOptions_getExpansionCategory(swigCPtr), false);
  }

  public SearchOptionCategory getColorCategory() {
    return new SearchOptionCategory(dbcrosswinPINVOKE.SearchOptions_getColorCategory(swigCPtr), false);
  }

  public SearchOptionCategory getColorIDCategory() {
    return new SearchOptionCategory(dbcrosswinPINVOKE.SearchOptions_getColorIDCategory(swigCPtr), false);
  }

  public SearchOptionCategory getProducesColorCategory() {
    return new SearchOptionCategory(dbcrosswinPINVOKE.SearchOptions_getProducesColorCategory(swigCPtr), false);
  }

  public SearchOptionCategory getCardTypeCategory() {
    return new SearchOptionCategory(dbcrosswinPINVOKE.SearchOptions_getCardTypeCategory(swigCPtr), false);
  }

  public SearchOptionCategory getCmcCategory() {
    return new SearchOptionCategory(dbcrosswinPINVOKE.SearchOptions_getCmcCategory(swigCPtr), false);
  }

  public SearchOptionCategory getPowerCategory() {
    return new SearchOptionCategory(dbcrosswinPINVOKE.SearchOptions_getPowerCategory(swigCPtr), false);
  }

  public SearchOptionCategory getToughnessCategory() {
    return new SearchOptionCategory(dbcrosswinPINVOKE.SearchOptions_getToughnessCategory(swigCPtr), false);
  }
}

}
