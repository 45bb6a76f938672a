/*
 * Wraps a native price record for one card, identified by mvid, holding a regular and a foil
 * CardSinglePrice, a source string and a staleness flag. Getters and setters go straight to native
 * accessors. The two price getters wrap the returned pointer with ownership false, and their
 * setters pass the given wrapper's handle. A static invalid instance is exposed the same way.
 * isValid, foilApproxCents and isFoilApprox are answered entirely by native calls.
 */
namespace com.ixmedor
{
    using System;
    using System.Runtime.InteropServices;

    public class CardPrice : IDisposable
    {
        private HandleRef swigCPtr;
        protected bool swigCMemOwn;

        internal CardPrice(IntPtr cPtr, bool cMemoryOwn)
        {
            this.swigCMemOwn = cMemoryOwn;
            this.swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef getCPtr(CardPrice obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~CardPrice()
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
                        dbcrosswinPINVOKE.delete_CardPrice(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        public int mvid
        {
            set
            {
                // The int is passed by value; no validation or pending-exception check happens on
                // either side of this property.
                dbcrosswinPINVOKE.CardPrice_mvid_set(swigCPtr, value);
            }
            get
            {
                return dbcrosswinPINVOKE.CardPrice_mvid_get(swigCPtr);
            }
        }

        public CardSinglePrice regularPrice
        {
            set
            {
                // Only the handle of value is passed. A null value becomes a null pointer through
                // CardSinglePrice.getCPtr.
                dbcrosswinPINVOKE.CardPrice_regularPrice_set(swigCPtr, CardSinglePrice.getCPtr(value));
            }
            get
            {
                IntPtr cPtr = dbcrosswinPINVOKE.CardPrice_regularPrice_get(swigCPtr);
                // A new non-owning wrapper is built on every read, so two reads give different
                // managed objects. Compare their fields, not the references.
                return (cPtr == IntPtr.Zero) ? null : new CardSinglePrice(cPtr, false);
            }
        }

        public CardSinglePrice foilPrice
        {
            set
            {
                dbcrosswinPINVOKE.CardPrice_foilPrice_set(swigCPtr, CardSinglePrice.getCPtr(value));
            }
            get
            {
                IntPtr cPtr = dbcrosswinPINVOKE.CardPrice_foilPrice_get(swigCPtr);
                // The foil price follows the same rule: null for a zero pointer, otherwise a view
                // that its Dispose never deletes.
                return (cPtr == IntPtr.Zero) ? null : new CardSinglePrice(cPtr, false);
            }
        }

        public string source
        {
            set
            {
                dbcrosswinPINVOKE.CardPrice_source_set(swigCPtr, value);
                // Transferring a string can record a native error. It is rethrown before the
                // setter returns.
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            }
            get
            {
                // The string is read into ret first and returned only after the pending check, so
                // a recorded error throws instead of returning ret.
                string ret = dbcrosswinPINVOKE.CardPrice_source_get(swigCPtr);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            }
        }

        public bool isStale
        {
            set
            {
                dbcrosswinPINVOKE.CardPrice_isStale_set(swigCPtr, value);
            }
            get
            {
                return dbcrosswinPINVOKE.CardPrice_isStale_get(swigCPtr);
            }
        }

        public CardPrice() : this(dbcrosswinPINVOKE.new_CardPrice__SWIG_0(), true)
        {
        }

        /// <summary>
        /// reg and foil may be null; getCPtr turns them into null pointers, and native code decides
        /// how to treat them.
        /// </summary>
        public CardPrice(int mvid, CardSinglePrice reg, CardSinglePrice foil, string src) : this(dbcrosswinPINVOKE.new_CardPrice__SWIG_1(mvid, CardSinglePrice.getCPtr(reg), CardSinglePrice.getCPtr(foil), src), true)
        {
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        public bool isValid()
        {
            return dbcrosswinPINVOKE.CardPrice_isValid(swigCPtr);
        }

        public int foilApproxCents()
        {
            return dbcrosswinPINVOKE.CardPrice_foilApproxCents(swigCPtr);
        }

        public bool isFoilApprox()
        {
            return dbcrosswinPINVOKE.CardPrice_isFoilApprox(swigCPtr);
        }

        public static CardPrice invalid
        {
            set
            {
                // The static setter has no instance handle. It passes only the handle of value to
                // native code.
                dbcrosswinPINVOKE.CardPrice_invalid_set(getCPtr(value));
            }
            get
            {
                IntPtr cPtr = dbcrosswinPINVOKE.CardPrice_invalid_get();
                // The static getter wraps the native object with ownership false, so disposing the
                // result never deletes it.
                return (cPtr == IntPtr.Zero) ? null : new CardPrice(cPtr, false);
            }
        }
    }
}
