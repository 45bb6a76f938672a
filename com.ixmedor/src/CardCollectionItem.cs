/*
 * Wraps one native collection entry that holds a regular count, a foil count and a notes string.
 * The properties read and write the native fields directly, and only the string accessors check
 * for a pending exception. A static empty instance is exposed as a non-owning wrapper around a
 * shared native object.
 */
using System;
using System.Runtime.InteropServices;

namespace com.ixmedor
{
    public class CardCollectionItem : IDisposable
    {
        private HandleRef swigCPtr;
        protected bool swigCMemOwn;

        internal CardCollectionItem(IntPtr cPtr, bool cMemoryOwn)
        {
            swigCMemOwn = cMemoryOwn;
            swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef getCPtr(CardCollectionItem obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~CardCollectionItem()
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
                        dbcrosswinPINVOKE.delete_CardCollectionItem(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Integer field on the native item; there is no managed range check on either accessor.
        /// </summary>
        public int regularQty
        {
            set
            {
                dbcrosswinPINVOKE.CardCollectionItem_regularQty_set(swigCPtr, value);
            }
            get
            {
                return dbcrosswinPINVOKE.CardCollectionItem_regularQty_get(swigCPtr);
            }
        }

        public int foilQty
        {
            set
            {
                dbcrosswinPINVOKE.CardCollectionItem_foilQty_set(swigCPtr, value);
            }
            get
            {
                return dbcrosswinPINVOKE.CardCollectionItem_foilQty_get(swigCPtr);
            }
        }

        /// <summary>
        /// Both string accessors rethrow a pending native exception after each call.
        /// </summary>
        public string notes
        {
            set
            {
                dbcrosswinPINVOKE.CardCollectionItem_notes_set(swigCPtr, value);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            }
            get
            {
                string ret = dbcrosswinPINVOKE.CardCollectionItem_notes_get(swigCPtr);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            }
        }

        public CardCollectionItem() : this(dbcrosswinPINVOKE.new_CardCollectionItem(), true)
        {
        }

        public bool isEmpty()
        {
            return dbcrosswinPINVOKE.CardCollectionItem_isEmpty(swigCPtr);
        }

        /// <summary>
        /// Computed by native code from the item's fields, like isEmpty above.
        /// </summary>
        public int totalQty()
        {
            return dbcrosswinPINVOKE.CardCollectionItem_totalQty(swigCPtr);
        }

        /// <summary>
        /// Static property. The getter wraps the shared native item without ownership, so disposing
        /// the result never frees it, and each get makes a new wrapper around the same pointer. The
        /// setter passes the given item's handle, with null becoming a zero pointer.
        /// </summary>
        public static CardCollectionItem empty
        {
            set
            {
                dbcrosswinPINVOKE.CardCollectionItem_empty_set(getCPtr(value));
            }
            get
            {
                IntPtr cPtr = dbcrosswinPINVOKE.CardCollectionItem_empty_get();
                return (cPtr == IntPtr.Zero) ? null : new CardCollectionItem(cPtr, false);
            }
        }
    }
}
