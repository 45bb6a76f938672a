/*
 * Wraps a native land calculator reached through dbcrosswinPINVOKE. Each instance holds one native
 * pointer and an ownership flag that the constructors set and that Dispose and the finalizer read
 * to decide whether to free the native object. The replace flags live on the native side.
 * guessSettings returns a double for a deck, and calculate takes a database, a deck and a double
 * percentage. Results can be read back by index with getLandCount and getLand, or passed to a deck
 * with apply. Calls that can fail natively check for a pending exception afterwards and rethrow
 * it.
 */
using System;
using System.Runtime.InteropServices;

namespace com.ixmedor
{
    /// <summary>
    /// Calculates adding basic lands to a deck given the non-basic lands
    /// </summary>
    public class AddLandsCalculator : IDisposable
    {
        /// <summary>
        /// HandleRef ties the native pointer to this wrapper, so the garbage collector keeps the
        /// wrapper alive until each native call that uses it returns.
        /// </summary>
        private HandleRef swigCPtr;
        /// <summary>
        /// True only when this wrapper must delete the native object; wrappers built with false
        /// leave freeing to whoever owns the pointer.
        /// </summary>
        protected bool swigCMemOwn;

        internal AddLandsCalculator(IntPtr cPtr, bool cMemoryOwn)
        {
            swigCMemOwn = cMemoryOwn;
            swigCPtr = new HandleRef(this, cPtr);
        }

        /// <summary>
        /// A null wrapper maps to a zero pointer, so native code receives a null pointer instead of
        /// a managed exception being thrown here.
        /// </summary>
        internal static HandleRef getCPtr(AddLandsCalculator obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~AddLandsCalculator()
        {
            Dispose();
        }

        public virtual void Dispose()
        {
            lock (this)
            {
                if (swigCPtr.Handle != IntPtr.Zero)
                {
                    if (swigCMemOwn)
                    {
                        // The flag is cleared before the delete call, so a repeated Dispose,
                        // including the one the finalizer makes, cannot delete the same object
                        // twice.
                        swigCMemOwn = false;
                        dbcrosswinPINVOKE.delete_AddLandsCalculator(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        public AddLandsCalculator() : this(dbcrosswinPINVOKE.new_AddLandsCalculator(), true)
        {
        }

        public void setReplace(bool v)
        {
            dbcrosswinPINVOKE.AddLandsCalculator_setReplace(swigCPtr, v);
        }

        public void setReplaceBasic(bool v)
        {
            dbcrosswinPINVOKE.AddLandsCalculator_setReplaceBasic(swigCPtr, v);
        }

        public bool isReplace()
        {
            return dbcrosswinPINVOKE.AddLandsCalculator_isReplace(swigCPtr);
        }

        public bool isReplaceBasic()
        {
            return dbcrosswinPINVOKE.AddLandsCalculator_isReplaceBasic(swigCPtr);
        }

        public string getHeading()
        {
            return dbcrosswinPINVOKE.AddLandsCalculator_getHeading(swigCPtr);
        }

        public double guessSettings(Deck deck)
        {
            double ret = dbcrosswinPINVOKE.AddLandsCalculator_guessSettings(swigCPtr, Deck.getCPtr(deck));
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        public void calculate(CardDatabase db, Deck deck, double pct)
        {
            dbcrosswinPINVOKE.AddLandsCalculator_calculate(swigCPtr, CardDatabase.getCPtr(db), Deck.getCPtr(deck), pct);
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        public void apply(Deck deck)
        {
            dbcrosswinPINVOKE.AddLandsCalculator_apply(swigCPtr, Deck.getCPtr(deck));
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        public int getLandCount()
        {
            return dbcrosswinPINVOKE.AddLandsCalculator_getLandCount(swigCPtr);
        }

        /// <summary>
        /// dest receives the result; idx is passed to native code without any managed range check
        /// against getLandCount.
        /// </summary>
        public void getLand(int idx, Card dest)
        {
            dbcrosswinPINVOKE.AddLandsCalculator_getLand(swigCPtr, idx, Card.getCPtr(dest));
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }
    }
}
