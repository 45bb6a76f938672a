/*
 * Holds a native collection of CardPriceSource entries that can be counted, fetched by index or by
 * source id, and extended with add. Lookups return wrappers built with ownership false, or null
 * when native code returns a zero pointer. Calling Dispose on a looked-up source therefore frees
 * nothing.
 */
namespace com.ixmedor
{
    using System;
    using System.Runtime.InteropServices;

    public class CardPriceSourceManager : IDisposable
    {
        private HandleRef swigCPtr;
        protected bool swigCMemOwn;

        internal CardPriceSourceManager(IntPtr cPtr, bool cMemoryOwn)
        {
            this.swigCMemOwn = cMemoryOwn;
            this.swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef getCPtr(CardPriceSourceManager obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~CardPriceSourceManager()
        {
            Dispose();
        }

        public virtual void Dispose()
        {
            lock (this)
            {
                if (this.swigCPtr.Handle != IntPtr.Zero)
                {
                    if (swigCMemOwn)
                    {
                        swigCMemOwn = false;
                        dbcrosswinPINVOKE.delete_CardPriceSourceManager(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        public int sourceCount()
        {
            // Returns the native count directly. Valid indices for getSource are decided natively.
            return dbcrosswinPINVOKE.CardPriceSourceManager_sourceCount(swigCPtr);
        }

        public CardPriceSource getSource(int i)
        {
            // i is not range-checked here; only a zero pointer from native code produces null.
            IntPtr cPtr = dbcrosswinPINVOKE.CardPriceSourceManager_getSource(swigCPtr, i);
            return (cPtr == IntPtr.Zero) ? null : new CardPriceSource(cPtr, false);
        }

        public CardPriceSource getSourceById(string sourceId)
        {
            IntPtr cPtr = dbcrosswinPINVOKE.CardPriceSourceManager_getSourceById(swigCPtr, sourceId);
            // sourceId is matched entirely in native code. A zero pointer result becomes null, so
            // callers should check for null.
            return (cPtr == IntPtr.Zero) ? null : new CardPriceSource(cPtr, false);
        }

        public void add(CardPriceSource source)
        {
            // Only the handle of source is passed. The source wrapper keeps its own swigCMemOwn
            // value, since nothing here changes it.
            dbcrosswinPINVOKE.CardPriceSourceManager_add(swigCPtr, CardPriceSource.getCPtr(source));
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        /// <summary>
        /// The parameterless constructor makes a wrapper that owns and later deletes its native
        /// manager.
        /// </summary>
        public CardPriceSourceManager() : this(dbcrosswinPINVOKE.new_CardPriceSourceManager(), true)
        {
        }
    }
}
