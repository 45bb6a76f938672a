/*
 * Builds a native symbol list from a string and exposes the symbol count and each symbol by index,
 * plus two shared constant strings. The public constructor owns its native object, so Dispose, or
 * the finalizer, deletes it once.
 */
using System;
using System.Runtime.InteropServices;

namespace com.ixmedor {

  public class ManaSymbols : IDisposable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;

    internal ManaSymbols(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    internal static HandleRef getCPtr(ManaSymbols obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~ManaSymbols() {
      Dispose();
    }

    public virtual void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            swigCMemOwn = false;
            dbcrosswinPINVOKE.delete_ManaSymbols(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
      }
    }

    /// <summary>
    /// Each read of these properties calls into the native library again. The value is not cached
    /// on the managed side.
    /// </summary>
    public static string MANA_X {
      get {
        return dbcrosswinPINVOKE.ManaSymbols_MANA_X_get();
      } 
    }

    public static string MANA_SLASH {
      get {
        return dbcrosswinPINVOKE.ManaSymbols_MANA_SLASH_get();
      } 
    }

    public ManaSymbols(string s) : this(dbcrosswinPINVOKE.new_ManaSymbols(s), true) {
    }

    public int count() {
      return dbcrosswinPINVOKE.ManaSymbols_count(swigCPtr);
    }

    /// <summary>
    /// i is passed straight through to the native call, with no range check against count() here.
    /// </summary>
    public string get(int i) {
      return dbcrosswinPINVOKE.ManaSymbols_get(swigCPtr, i);
    }

  }
}
