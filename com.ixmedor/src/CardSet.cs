/*
 * Wraps a native collection of cards keyed by name with quantities. Cards are added with a
 * quantity, merged from another set or a CardList, removed by name with a count to subtract, and
 * queried by name or in total. Contents leave the set three ways: getCards fills a caller-supplied
 * list, cards returns a new owning CardList, and iterator returns an owning CardSetIterator over
 * the entries. Calls that take strings or wrappers rethrow native pending exceptions afterwards.
 */
namespace com.ixmedor
{
    using System;
    using System.Runtime.InteropServices;

    public class CardSet : IDisposable
    {
        private HandleRef swigCPtr;
        protected bool swigCMemOwn;

        internal CardSet(IntPtr cPtr, bool cMemoryOwn)
        {
            this.swigCMemOwn = cMemoryOwn;
            this.swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef getCPtr(CardSet obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~CardSet()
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
                        dbcrosswinPINVOKE.delete_CardSet(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        public CardSet() : this(dbcrosswinPINVOKE.new_CardSet__SWIG_0(), true)
        {
        }

        /// <summary>
        /// copy's handle goes to the native copy constructor. A null or disposed copy arrives as a
        /// zero handle, and errors are rethrown.
        /// </summary>
        public CardSet(CardSet copy) : this(dbcrosswinPINVOKE.new_CardSet__SWIG_1(CardSet.getCPtr(copy)), true)
        {
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        public bool isEmpty()
        {
            return dbcrosswinPINVOKE.CardSet_isEmpty(swigCPtr);
        }

        public bool addCard(Card card, int qty)
        {
            // ret is returned only after the pending check, so a recorded error takes precedence
            // over the bool.
            bool ret = dbcrosswinPINVOKE.CardSet_addCard(swigCPtr, Card.getCPtr(card), qty);
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        public void addAll(CardSet cs)
        {
            // The whole of cs is passed by handle; merging happens natively, then any pending
            // error is rethrown.
            dbcrosswinPINVOKE.CardSet_addAll(swigCPtr, CardSet.getCPtr(cs));
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        public void addList(CardList l)
        {
            dbcrosswinPINVOKE.CardSet_addList(swigCPtr, CardList.getCPtr(l));
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        public void removeCard(string name, int subtract)
        {
            // subtract is passed unchanged; this wrapper does not compare it with cardQty(name).
            dbcrosswinPINVOKE.CardSet_removeCard(swigCPtr, name, subtract);
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        public int cardQty(string name)
        {
            int ret = dbcrosswinPINVOKE.CardSet_cardQty(swigCPtr, name);
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        public void getCards(CardList dest)
        {
            // dest is filled natively. A null or disposed dest reaches native code as a zero
            // handle, because getCPtr returns the cleared handle.
            dbcrosswinPINVOKE.CardSet_getCards(swigCPtr, CardList.getCPtr(dest));
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        public CardList cards()
        {
            // The returned list is owning, so its Dispose deletes that native list.
            return new CardList(dbcrosswinPINVOKE.CardSet_cards(swigCPtr), true);
        }

        public int totalQty()
        {
            // Returned directly from native code, with no pending check.
            return dbcrosswinPINVOKE.CardSet_totalQty(swigCPtr);
        }

        public void removeAll()
        {
            dbcrosswinPINVOKE.CardSet_removeAll(swigCPtr);
        }

        public CardSetIterator iterator()
        {
            // The returned iterator owns its native object. Dispose it when iteration ends.
            return new CardSetIterator(dbcrosswinPINVOKE.CardSet_iterator(swigCPtr), true);
        }
    }
}
