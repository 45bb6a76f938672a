namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class SearchOptionRow : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SearchOptionRow(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SearchOptionRow obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SearchOptionRow() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_SearchOptionRow(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public SearchOptionRow() : this(dbcrosswinPINVOKE.new_SearchOptionRow__SWIG_0(), true) {
  }

  /// <summary>
  /// Passes only the id and param. Title and value are left as the native constructor sets them.
  /// </summary>
  public SearchOptionRow(string id, string param) : this(dbcrosswinPINVOKE.new_SearchOptionRow__SWIG_1(id, param), true) {
  }

  /// <summary>
  /// Arguments go to native code in the order id, title, param, value, which differs from the
  /// two-argument form where param comes second.
  /// </summary>
  public SearchOptionRow(string id, string title, string param, string value) : this(dbcrosswinPINVOKE.new_SearchOptionRow__SWIG_2(id, title, param, value), true) {
  }

  public string getTitle() {
    return dbcrosswinPINVOKE.SearchOptionRow_getTitle(swigCPtr);
  }

  public string getId() {
    return dbcrosswinPINVOKE.SearchOptionRow_getId(swigCPtr);
  }

  public string getParam() {
    return dbcrosswinPINVOKE.SearchOptionRow_getParam(swigCPtr);
  }

  public string getValue() {
    return dbcrosswinPINVOKE.SearchOptionRow_getValue(swigCPtr);
  }
}

}
