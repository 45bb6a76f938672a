/*
 * Wraps a native card record behind a handle, so every property read or write and each method call
 * is forwarded to a native function with that handle. The wrapper either owns the native object,
 * when the public constructor builds it, or only borrows it, when it is built from a pointer the
 * native side returns, as INVALID_CARD does. Dispose deletes the native object only in the owning
 * case. The string members and addManaSymbolPath rethrow any exception the native call left
 * pending; the int, bool and FileInfo members do not check.
 */
using System;
using System.Runtime.InteropServices;

namespace com.ixmedor {

public class DbCard2 : IDisposable {
  /// <summary>
  /// Handle to the native object. Dispose resets it to a zero pointer, and any member used after
  /// that passes the zero handle on to native code.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only while this wrapper must delete the native object. It is cleared before the delete,
  /// so a repeated Dispose cannot delete twice.
  /// </summary>
  protected bool swigCMemOwn;

  internal DbCard2(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Maps null to a zero handle, which is how the INVALID_CARD setter can pass null through to
  /// native code.
  /// </summary>
  internal static HandleRef getCPtr(DbCard2 obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs Dispose when the object is collected without an explicit call. Dispose suppresses
  /// finalization, so this runs at most once.
  /// </summary>
  ~DbCard2() {
    Dispose();
  }

  public virtual void Dispose() {
    // Locking the instance stops two concurrent calls from both seeing a nonzero handle. A later
    // call finds the zero handle and only suppresses finalization again.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_DbCard2(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public int mvid {
    set {
      dbcrosswinPINVOKE.DbCard2_mvid_set(swigCPtr, value);
    } 
    get {
      int ret = dbcrosswinPINVOKE.DbCard2_mvid_get(swigCPtr);
      return ret;
    } 
  }

  public string name {
    set {
      dbcrosswinPINVOKE.DbCard2_name_set(swigCPtr, value);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = dbcrosswinPINVOKE.DbCard2_name_get(swigCPtr);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public string cardset {
    set {
      dbcrosswinPINVOKE.DbCard2_cardset_set(swigCPtr, value);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = dbcrosswinPINVOKE.DbCard2_cardset_get(swigCPtr);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public string setTitle {
    set {
      dbcrosswinPINVOKE.DbCard2_setTitle_set(swigCPtr, value);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = dbcrosswinPINVOKE.DbCard2_setTitle_get(swigCPtr);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public string setIconPath {
    set {
      dbcrosswinPINVOKE.DbCard2_setIconPath_set(swigCPtr, value);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = dbcrosswinPINVOKE.DbCard2_setIconPath_get(swigCPtr);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public string typeLine {
    set {
      dbcrosswinPINVOKE.DbCard2_typeLine_set(swigCPtr, value);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = dbcrosswinPINVOKE.DbCard2_typeLine_get(swigCPtr);
      if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// A zero pointer from native code becomes null. Otherwise each read builds a new FileInfo with
  /// false as its ownership argument.
  /// </summary>
  public FileInfo thumb {
    set {
      dbcrosswinPINVOKE.DbCard2_thumb_set(swigCPtr, FileInfo.getCPtr(value));
    } 
    get {
      IntPtr cPtr = dbcrosswinPINVOKE.DbCard2_thumb_get(swigCPtr);
      FileInfo ret = (cPtr == IntPtr.Zero) ? null : new FileInfo(cPtr, false);
      return ret;
    } 
  }

  public FileInfo art {
    set {
      dbcrosswinPINVOKE.DbCard2_art_set(swigCPtr, FileInfo.getCPtr(value));
    } 
    get {
      IntPtr cPtr = dbcrosswinPINVOKE.DbCard2_art_get(swigCPtr);
      FileInfo ret = (cPtr == IntPtr.Zero) ? null : new FileInfo(cPtr, false);
      return ret;
    } 
  }

  public bool isValid() {
    bool ret = dbcrosswinPINVOKE.DbCard2_isValid(swigCPtr);
    return ret;
  }

  public void addManaSymbolPath(string s) {
    dbcrosswinPINVOKE.DbCard2_addManaSymbolPath(swigCPtr, s);
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public int getManaSymbolsCount() {
    int ret = dbcrosswinPINVOKE.DbCard2_getManaSymbolsCount(swigCPtr);
    return ret;
  }

  /// <summary>
  /// n is passed to native code without a range check, and this method does not rethrow a pending
  /// exception.
  /// </summary>
  public string getManaSymbolPath(int n) {
    string ret = dbcrosswinPINVOKE.DbCard2_getManaSymbolPath(swigCPtr, n);
    return ret;
  }

  /// <summary>
  /// Each get wraps the native pointer in a new DbCard2 with ownership false, so disposing that
  /// wrapper leaves the native object in place.
  /// </summary>
  public static DbCard2 INVALID_CARD {
    set {
      dbcrosswinPINVOKE.DbCard2_INVALID_CARD_set(DbCard2.getCPtr(value));
    } 
    get {
      IntPtr cPtr = dbcrosswinPINVOKE.DbCard2_INVALID_CARD_get();
      DbCard2 ret = (cPtr == IntPtr.Zero) ? null : new DbCard2(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// Takes ownership of the object new_DbCard2 creates, so Dispose or the finalizer will delete it.
  /// </summary>
  public DbCard2() : this(dbcrosswinPINVOKE.new_DbCard2(), true) {
  }

}

}
