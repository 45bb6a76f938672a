/*
 * Wraps a native single price entry holding a cent amount, a quantity and a link string. cents and
 * qty move as plain ints with no pending check. link rethrows any pending native exception after
 * each transfer. Either public constructor makes an owning wrapper, while CardPrice's regularPrice
 * and foilPrice getters return non-owning ones.
 */
namespace com.ixmedor
{
    using System;
    using System.Runtime.InteropServices;

    public class CardSinglePrice : IDisposable
    {
        private HandleRef swigCPtr;
        protected bool swigCMemOwn;

        internal CardSinglePrice(IntPtr cPtr, bool cMemoryOwn)
        {
            this.swigCMemOwn = cMemoryOwn;
            this.swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef getCPtr(CardSinglePrice obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~CardSinglePrice()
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
                        dbcrosswinPINVOKE.delete_CardSinglePrice(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        public CardSinglePrice() : this(dbcrosswinPINVOKE.new_CardSinglePrice__SWIG_0(), true)
        {
        }

        /// <summary>
        /// Neither value is checked here; both go to native code as given.
        /// </summary>
        public CardSinglePrice(int cents, int qty) : this(dbcrosswinPINVOKE.new_CardSinglePrice__SWIG_1(cents, qty), true)
        {
        }

        public int cents
        {
            set
            {
                // Setting cents on a wrapper obtained from CardPrice writes through to that
                // price's native object, since both share the same pointer.
                dbcrosswinPINVOKE.CardSinglePrice_cents_set(swigCPtr, value);
            }
            get
            {
                return dbcrosswinPINVOKE.CardSinglePrice_cents_get(swigCPtr);
            }
        }

        public int qty
        {
            set
            {
                // qty is an int passed by value, with no range check in this wrapper.
                dbcrosswinPINVOKE.CardSinglePrice_qty_set(swigCPtr, value);
            }
            get
            {
                return dbcrosswinPINVOKE.CardSinglePrice_qty_get(swigCPtr);
            }
        }

        public string link
        {
            set
            {
                // The link string is passed unchanged, and a recorded native error is rethrown
                // before returning.
                dbcrosswinPINVOKE.CardSinglePrice_link_set(swigCPtr, value);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            }
            get
            {
                // ret is returned only after the pending check, so a failed read throws instead.
                string ret = dbcrosswinPINVOKE.CardSinglePrice_link_get(swigCPtr);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            }
        }
    }
}
