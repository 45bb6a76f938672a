/*
 * Wraps a native pointer that C# never reads, only passes on; getCPtr maps a null wrapper to a
 * zero handle.
 */
namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_sqlite3_stmt {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_sqlite3_stmt(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_sqlite3_stmt() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_sqlite3_stmt obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
