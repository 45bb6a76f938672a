/*
 * Wraps a native record queried per card location; hasUpdate asks about one TestGameLoc. Records
 * from TestGameState arrive owned, so Dispose or the finalizer frees the native object once.
 */
namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class TestGameUpdateRec : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TestGameUpdateRec(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(TestGameUpdateRec obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TestGameUpdateRec() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_TestGameUpdateRec(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public TestGameUpdateRec() : this(dbcrosswinPINVOKE.new_TestGameUpdateRec__SWIG_0(), true) {
  }

  public TestGameUpdateRec(int loc) : this(dbcrosswinPINVOKE.new_TestGameUpdateRec__SWIG_1(loc), true) {
  }

  public bool hasUpdate(TestGameLoc loc) {
    // The location is sent as its int bit value, 1 through 8.
    return dbcrosswinPINVOKE.TestGameUpdateRec_hasUpdate(swigCPtr, (int)loc);
  }

}

}
