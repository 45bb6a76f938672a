/*
 * Opaque wrapper for a native pointer; its HandleRef keeps this object reachable during a native
 * call, and null maps to zero.
 */
namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_vectorT_Decked__CollRow_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_vectorT_Decked__CollRow_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_vectorT_Decked__CollRow_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_vectorT_Decked__CollRow_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
