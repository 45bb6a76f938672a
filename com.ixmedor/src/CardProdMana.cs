/*
 * Wraps a native record whose only field, mana, is exposed as an opaque SWIGTYPE_p_int pointer
 * wrapper rather than as managed integers. The wrapper owns the record when built through the
 * public constructor.
 */
namespace com.ixmedor
{
    using System;
    using System.Runtime.InteropServices;

    public class CardProdMana : IDisposable
    {
        private HandleRef swigCPtr;
        protected bool swigCMemOwn;

        internal CardProdMana(IntPtr cPtr, bool cMemoryOwn)
        {
            this.swigCMemOwn = cMemoryOwn;
            this.swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef getCPtr(CardProdMana obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~CardProdMana()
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
                        dbcrosswinPINVOKE.delete_CardProdMana(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        public SWIGTYPE_p_int mana
        {
            set
            {
                // The setter hands native code the pointer held by value's wrapper, through
                // SWIGTYPE_p_int.getCPtr.
                dbcrosswinPINVOKE.CardProdMana_mana_set(swigCPtr, SWIGTYPE_p_int.getCPtr(value));
            }
            get
            {
                IntPtr cPtr = dbcrosswinPINVOKE.CardProdMana_mana_get(swigCPtr);
                // The getter returns null for a zero pointer. Otherwise it returns a
                // SWIGTYPE_p_int built with ownership false, so that wrapper never frees the
                // memory it points into.
                return (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_int(cPtr, false);
            }
        }

        public CardProdMana() : this(dbcrosswinPINVOKE.new_CardProdMana(), true)
        {
        }
    }
}
