/*
 * Wraps a native description of a price source as six string properties: an id, a display name, a
 * currency, a description, an index URL and an icon path. Every getter and setter passes swigCPtr
 * to its own native accessor and then checks dbcrosswinPINVOKE.SWIGPendingException. A failure
 * recorded during the string transfer therefore throws here instead of staying pending for a later
 * call. The public constructor makes an owning wrapper. CardPriceSourceManager's lookups make
 * non-owning ones.
 */
namespace com.ixmedor
{
    using System;
    using System.Runtime.InteropServices;

    public class CardPriceSource : IDisposable
    {
        private HandleRef swigCPtr;
        /// <summary>
        /// Ownership flag. For wrappers returned by CardPriceSourceManager.getSource or
        /// getSourceById it is false, so their Dispose only zeroes the handle.
        /// </summary>
        protected bool swigCMemOwn;

        internal CardPriceSource(IntPtr cPtr, bool cMemoryOwn)
        {
            this.swigCMemOwn = cMemoryOwn;
            this.swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef getCPtr(CardPriceSource obj)
        {
            // CardPriceSourceManager.add passes this result, so adding a null or disposed source
            // sends a zero handle to native code.
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~CardPriceSource()
        {
            Dispose();
        }

        public virtual void Dispose()
        {
            lock (this)
            {
                // A zero handle means the object is already disposed or never owned one, so
                // nothing native is deleted twice.
                if (this.swigCPtr.Handle != IntPtr.Zero)
                {
                    if (swigCMemOwn)
                    {
                        swigCMemOwn = false;
                        dbcrosswinPINVOKE.delete_CardPriceSource(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        public string sourceId
        {
            set
            {
                // The value is passed unchanged, and a pending native error is rethrown before the
                // setter returns.
                dbcrosswinPINVOKE.CardPriceSource_sourceId_set(swigCPtr, value);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            }
            get
            {
                // ret is held until the pending check has passed, so a failed read throws rather
                // than handing back whatever string came back.
                string ret = dbcrosswinPINVOKE.CardPriceSource_sourceId_get(swigCPtr);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            }
        }

        public string name
        {
            set
            {
                // Same pattern as sourceId: set natively, then rethrow any error the native side
                // recorded.
                dbcrosswinPINVOKE.CardPriceSource_name_set(swigCPtr, value);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            }
            get
            {
                string ret = dbcrosswinPINVOKE.CardPriceSource_name_get(swigCPtr);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            }
        }

        public string currency
        {
            set
            {
                // No format check on the currency string happens in this wrapper; native code
                // receives it as given.
                dbcrosswinPINVOKE.CardPriceSource_currency_set(swigCPtr, value);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            }
            get
            {
                string ret = dbcrosswinPINVOKE.CardPriceSource_currency_get(swigCPtr);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            }
        }

        public string desc
        {
            set
            {
                dbcrosswinPINVOKE.CardPriceSource_desc_set(swigCPtr, value);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            }
            get
            {
                // Reading desc follows the same read, check, then return order as every other
                // getter here.
                string ret = dbcrosswinPINVOKE.CardPriceSource_desc_get(swigCPtr);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            }
        }

        public string indexUrl
        {
            set
            {
                // The URL is stored as a plain string; nothing here parses or validates it.
                dbcrosswinPINVOKE.CardPriceSource_indexUrl_set(swigCPtr, value);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            }
            get
            {
                string ret = dbcrosswinPINVOKE.CardPriceSource_indexUrl_get(swigCPtr);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            }
        }

        public string iconPath
        {
            set
            {
                // iconPath is also a plain string, passed and returned without any path handling
                // on the managed side.
                dbcrosswinPINVOKE.CardPriceSource_iconPath_set(swigCPtr, value);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            }
            get
            {
                string ret = dbcrosswinPINVOKE.CardPriceSource_iconPath_get(swigCPtr);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            }
        }

        /// <summary>
        /// The parameterless constructor creates and owns a fresh native object, which Dispose or
        /// the finalizer deletes.
        /// </summary>
        public CardPriceSource() : this(dbcrosswinPINVOKE.new_CardPriceSource(), true)
        {
        }
    }
}
