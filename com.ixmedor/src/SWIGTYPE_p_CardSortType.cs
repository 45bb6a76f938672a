/*
 * Holds a native pointer as an opaque handle that C# passes to native calls but never reads.
 * getCPtr turns a null wrapper into a zero handle.
 */
namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_CardSortType {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_CardSortType(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_CardSortType() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(SWIGTYPE_p_CardSortType obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
