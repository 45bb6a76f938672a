/*
 * Steps through a native card set. hasNext reports whether entries remain, and next returns a
 * card, so iteration alternates between the two. The cards next returns are built with ownership
 * false. Instances come from CardSet.iterator or from the constructor that takes native start and
 * end positions.
 */
namespace com.ixmedor
{
    using System;
    using System.Runtime.InteropServices;

    public class CardSetIterator : IDisposable
    {
        private HandleRef swigCPtr;
        protected bool swigCMemOwn;

        internal CardSetIterator(IntPtr cPtr, bool cMemoryOwn)
        {
            this.swigCMemOwn = cMemoryOwn;
            this.swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef getCPtr(CardSetIterator obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~CardSetIterator()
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
                        // Only an owning iterator deletes its native object. Those from
                        // CardSet.iterator own theirs.
                        dbcrosswinPINVOKE.delete_CardSetIterator(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        public CardSetIterator() : this(dbcrosswinPINVOKE.new_CardSetIterator__SWIG_0(), true)
        {
        }

        /// <summary>
        /// Takes start and end positions as opaque native map-iterator wrappers, and passes both
        /// handles to the native constructor.
        /// </summary>
        public CardSetIterator(SWIGTYPE_p_mapT_std__string_Decked__Card_t__const_iterator it, SWIGTYPE_p_mapT_std__string_Decked__Card_t__const_iterator end) : this(dbcrosswinPINVOKE.new_CardSetIterator__SWIG_1(SWIGTYPE_p_mapT_std__string_Decked__Card_t__const_iterator.getCPtr(it), SWIGTYPE_p_mapT_std__string_Decked__Card_t__const_iterator.getCPtr(end)), true)
        {
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        public bool hasNext()
        {
            // The native answer is returned directly, with no pending-exception check.
            return dbcrosswinPINVOKE.CardSetIterator_hasNext(swigCPtr);
        }

        public Card next()
        {
            // There is no zero-pointer check here. The Card never owns its object, so disposing it
            // deletes nothing.
            return new Card(dbcrosswinPINVOKE.CardSetIterator_next(swigCPtr), false);
        }
    }
}
