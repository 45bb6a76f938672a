namespace com.ixmedor {

using System;
using System.Runtime.InteropServices;

/**
 * Some commonly used card-related UI functions to support copying and navigating
 * to other websites.  Will:
 *   * Generate a URL to a card on Gatherer
 *   * Generate a URL to a standard size card image
 *   * Generate a URL to a high resolution card image
 *   * Generate a URL to display a chart on card shark
 *   * Generate a URL to share a deck
 */
public class CardUtils : System.IDisposable {
  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(CardUtils obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Deletes the native object only if this wrapper owns it, and only once.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          dbcrosswinPINVOKE.delete_CardUtils(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The URL builders are static and need no CardUtils instance. A null card reaches native code as
  /// a zero pointer.
  /// </summary>
  public static string gathererUrl(Card c) {
    string ret = dbcrosswinPINVOKE.CardUtils_gathererUrl(Card.getCPtr(c));
    // A native error is rethrown before ret is returned, so the caller never gets a string from a
    // failed call.
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static string imageSdUrl(Card c) {
    string ret = dbcrosswinPINVOKE.CardUtils_imageSdUrl(Card.getCPtr(c));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static string imageHdUrl(Card c) {
    string ret = dbcrosswinPINVOKE.CardUtils_imageHdUrl(Card.getCPtr(c));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static string cardSharkChartUrl(Card c) {
    string ret = dbcrosswinPINVOKE.CardUtils_cardSharkChartUrl(Card.getCPtr(c));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static string shareDeckUrl(string name, Deck deck) {
    string ret = dbcrosswinPINVOKE.CardUtils_shareDeckUrl(name, Deck.getCPtr(deck));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This instance holds a native object but exposes nothing beyond Dispose. The static methods
  /// never use it.
  /// </summary>
  public CardUtils() : this(dbcrosswinPINVOKE.new_CardUtils(), true) {
  }

  internal CardUtils(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  ~CardUtils() {
    Dispose();
  }

  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;
}

}
