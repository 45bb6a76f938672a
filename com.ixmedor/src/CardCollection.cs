/*
 * Wraps a native card collection keyed by mvid, which keeps a regular count and a foil count for
 * each card. Counts are set and queried per mvid, and the totals come from native code. The whole
 * collection can be written to a string with serialize or serializeLegacy and read back with
 * deserialize. item returns a new wrapper that owns whatever native code hands back.
 */
using System;
using System.Runtime.InteropServices;

namespace com.ixmedor
{
    public class CardCollection : IDisposable
    {
        private HandleRef swigCPtr;
        protected bool swigCMemOwn;

        internal CardCollection(IntPtr cPtr, bool cMemoryOwn)
        {
            swigCMemOwn = cMemoryOwn;
            swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef getCPtr(CardCollection obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~CardCollection()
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
                        swigCMemOwn = false;
                        dbcrosswinPINVOKE.delete_CardCollection(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        public bool isEmpty()
        {
            return dbcrosswinPINVOKE.CardCollection_isEmpty(swigCPtr);
        }

        public string serialize()
        {
            return dbcrosswinPINVOKE.CardCollection_serialize(swigCPtr);
        }

        public string serializeLegacy()
        {
            return dbcrosswinPINVOKE.CardCollection_serializeLegacy(swigCPtr);
        }

        public int totalReg()
        {
            return dbcrosswinPINVOKE.CardCollection_totalReg(swigCPtr);
        }

        public int totalFoil()
        {
            return dbcrosswinPINVOKE.CardCollection_totalFoil(swigCPtr);
        }

        /// <summary>
        /// Native parse failures surface as a pending exception that is rethrown after the call.
        /// </summary>
        public void deserialize(string src)
        {
            dbcrosswinPINVOKE.CardCollection_deserialize(swigCPtr, src);
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        /// <summary>
        /// The wrapper is created with ownership, so it deletes the returned native item when
        /// disposed. It is never null, even for an mvid that is not in the collection.
        /// </summary>
        public CardCollectionItem item(int mvid)
        {
            return new CardCollectionItem(dbcrosswinPINVOKE.CardCollection_item(swigCPtr, mvid), true);
        }

        public bool contains(int mvid)
        {
            return dbcrosswinPINVOKE.CardCollection_contains(swigCPtr, mvid);
        }

        public bool containsFoil(int mvid)
        {
            return dbcrosswinPINVOKE.CardCollection_containsFoil(swigCPtr, mvid);
        }

        /// <summary>
        /// Total for one card; the parameterless overload below gives the total for the whole
        /// collection.
        /// </summary>
        public int totalQty(int mvid)
        {
            return dbcrosswinPINVOKE.CardCollection_totalQty__SWIG_0(swigCPtr, mvid);
        }

        /// <summary>
        /// Each setter changes only its own count for mvid. Neither checks qty in managed code, so
        /// zero or negative values go to native code as given.
        /// </summary>
        public void setRegularQty(int mvid, int qty)
        {
            dbcrosswinPINVOKE.CardCollection_setRegularQty(swigCPtr, mvid, qty);
        }

        public void setFoilQty(int mvid, int qty)
        {
            dbcrosswinPINVOKE.CardCollection_setFoilQty(swigCPtr, mvid, qty);
        }

        public int totalQty()
        {
            return dbcrosswinPINVOKE.CardCollection_totalQty__SWIG_1(swigCPtr);
        }

        public CardCollection() : this(dbcrosswinPINVOKE.new_CardCollection(), true)
        {
        }
    }
}
