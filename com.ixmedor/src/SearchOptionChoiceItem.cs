namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class SearchOptionChoiceItem : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SearchOptionChoiceItem(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SearchOptionChoiceItem obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SearchOptionChoiceItem() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_SearchOptionChoiceItem(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Both values go to the native constructor. getIdx and getTitle read them back from the native
  /// object, not from managed fields.
  /// </summary>
  public SearchOptionChoiceItem(int idx, string title) : this(dbcrosswinPINVOKE.new_SearchOptionChoiceItem(idx, title), true) {
  }

  public int getIdx() {
    return dbcrosswinPINVOKE.SearchOptionChoiceItem_getIdx(swigCPtr);
  }

  public string getTitle() {
    return dbcrosswinPINVOKE.SearchOptionChoiceItem_getTitle(swigCPtr);
  }
}

}
