namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class SetIcon : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SetIcon(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SetIcon obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SetIcon() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_SetIcon(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public SetIcon(string expansion, string rarity) : this(dbcrosswinPINVOKE.new_SetIcon(expansion, rarity), true) {
  }

  public string filename() {
    return dbcrosswinPINVOKE.SetIcon_filename(swigCPtr);
  }

  public bool next() {
    // Calls the native next entry on this object. A later filename call reads from the native
    // object as it stands after this call.
    return dbcrosswinPINVOKE.SetIcon_next(swigCPtr);
  }
}

}
