/*
 * Wraps a native, named, ordered list of cards. It supports copy construction, appending a card,
 * inserting one at an index or appending a whole list, removal, counting, lookup by mvid, and
 * in-place sorting and shuffling. Calls that pass a string or another wrapper check for a native
 * pending exception afterwards and rethrow it. The index-, count- and sort-based calls do not.
 * Cards handed out by card(pos) are built with ownership false, so their own Dispose never deletes
 * anything.
 */
namespace com.ixmedor
{
    using System;
    using System.Runtime.InteropServices;

    public class CardList : IDisposable
    {
        private HandleRef swigCPtr;
        protected bool swigCMemOwn;

        internal CardList(IntPtr cPtr, bool cMemoryOwn)
        {
            this.swigCMemOwn = cMemoryOwn;
            this.swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef getCPtr(CardList obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~CardList()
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
                        dbcrosswinPINVOKE.delete_CardList(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        public CardList() : this(dbcrosswinPINVOKE.new_CardList__SWIG_0(), true)
        {
        }

        /// <summary>
        /// cl's handle is passed to the native copy. A null or disposed cl arrives as a null
        /// pointer through getCPtr, and any error recorded there is rethrown.
        /// </summary>
        public CardList(CardList cl) : this(dbcrosswinPINVOKE.new_CardList__SWIG_1(CardList.getCPtr(cl)), true)
        {
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        public string name()
        {
            return dbcrosswinPINVOKE.CardList_name(swigCPtr);
        }

        public void setName(string name)
        {
            // name is marshalled to native code, and any pending native error is raised as a
            // managed exception before returning.
            dbcrosswinPINVOKE.CardList_setName(swigCPtr, name);
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        public void copy(CardList cl)
        {
            // Both handles go to native code. An error recorded during the copy is rethrown here
            // rather than left pending for a later call.
            dbcrosswinPINVOKE.CardList_copy(swigCPtr, CardList.getCPtr(cl));
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        public void addCard(Card card)
        {
            dbcrosswinPINVOKE.CardList_addCard(swigCPtr, Card.getCPtr(card));
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        public void addCardAt(Card card, int idx)
        {
            // idx goes to native code without any range check in this wrapper. Errors recorded
            // natively are rethrown.
            dbcrosswinPINVOKE.CardList_addCardAt(swigCPtr, Card.getCPtr(card), idx);
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        public void addList(CardList l)
        {
            // Like copy, this passes l's handle. A null l reaches native code as a null pointer.
            dbcrosswinPINVOKE.CardList_addList(swigCPtr, CardList.getCPtr(l));
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        public void removeAt(int idx)
        {
            // No pending-exception check follows, so an error recorded here would surface only at
            // a later checked call.
            dbcrosswinPINVOKE.CardList_removeAt(swigCPtr, idx);
        }

        public void removeAll()
        {
            dbcrosswinPINVOKE.CardList_removeAll(swigCPtr);
        }

        public int count()
        {
            return dbcrosswinPINVOKE.CardList_count(swigCPtr);
        }

        public int qty()
        {
            return dbcrosswinPINVOKE.CardList_qty(swigCPtr);
        }

        public Card card(int pos)
        {
            // There is no zero check here, unlike CardExpansionList.getBlock. The Card is built
            // with ownership false, so disposing it leaves the list's native card alone.
            return new Card(dbcrosswinPINVOKE.CardList_card(swigCPtr, pos), false);
        }

        public int idxOfMvid(int mvid)
        {
            // The native result is returned unchanged. This wrapper assigns no value of its own
            // for an mvid that is not found.
            return dbcrosswinPINVOKE.CardList_idxOfMvid(swigCPtr, mvid);
        }

        public void standardSort()
        {
            dbcrosswinPINVOKE.CardList_standardSort(swigCPtr);
        }

        public void sortByName()
        {
            dbcrosswinPINVOKE.CardList_sortByName(swigCPtr);
        }

        public void shuffle()
        {
            // These three calls reorder the native list in place and return nothing.
            dbcrosswinPINVOKE.CardList_shuffle(swigCPtr);
        }
    }
}
