/*
 * Wraps a native row object reached through dbcrosswinPINVOKE and reads its three strings back.
 * Each instance keeps a HandleRef to the native pointer and a flag saying whether it owns that
 * object. Objects built with the public constructors own theirs and delete it in Dispose or the
 * finalizer, whichever runs first.
 */
namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class CollRow : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CollRow(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CollRow obj) {
    // A null wrapper becomes a zero handle, so the native call gets a null pointer instead of this
    // method failing.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CollRow() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // Dispose can run more than once: after the first run the handle is zero, so the native
      // delete happens at most once, and a non-owning wrapper only drops its handle.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_CollRow(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public CollRow() : this(dbcrosswinPINVOKE.new_CollRow__SWIG_0(), true) {
  }

  public CollRow(CollRow o) : this(dbcrosswinPINVOKE.new_CollRow__SWIG_1(CollRow.getCPtr(o)), true) {
    // A failure in the native copy is recorded as a pending exception, which is checked and
    // rethrown once the call returns.
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public CollRow(string title, string param, string value) : this(dbcrosswinPINVOKE.new_CollRow__SWIG_2(title, param, value), true) {
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public string getTitle() {
    string ret = dbcrosswinPINVOKE.CollRow_getTitle(swigCPtr);
    return ret;
  }

  public string getParam() {
    string ret = dbcrosswinPINVOKE.CollRow_getParam(swigCPtr);
    return ret;
  }

  public string getValue() {
    string ret = dbcrosswinPINVOKE.CollRow_getValue(swigCPtr);
    return ret;
  }

}

}
