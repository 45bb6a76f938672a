/*
 * Holds a native pointer as an opaque HandleRef that C# never dereferences. The handle references
 * this wrapper, keeping it reachable while a native call uses the pointer; null maps to zero.
 */
namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_mapT_std__string_Decked__Card_t__const_iterator {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_mapT_std__string_Decked__Card_t__const_iterator(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_mapT_std__string_Decked__Card_t__const_iterator() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_mapT_std__string_Decked__Card_t__const_iterator obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
