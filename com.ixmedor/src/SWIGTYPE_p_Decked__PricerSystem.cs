/*
 * Keeps a native pointer opaque to C#. The HandleRef ties the pointer to this wrapper, so the
 * wrapper stays reachable during native calls.
 */
namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_Decked__PricerSystem {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_Decked__PricerSystem(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_Decked__PricerSystem() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_Decked__PricerSystem obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
