/*
 * Wraps a native card database, which is opened from a file read-only or read-write, or attached
 * to an existing sqlite3 handle through openPtr. Most lookups take a Card or record object from
 * the caller as a destination and return a bool. findCard_v2 and findAllByName instead return new
 * owning wrappers. Lookups that pass strings or managed objects check for a pending native
 * exception afterwards and rethrow it. dbptr exposes the underlying sqlite3 handle without
 * ownership.
 */
using System;
using System.Runtime.InteropServices;

namespace com.ixmedor
{
    public class CardDatabase : IDisposable
    {
        private HandleRef swigCPtr;
        protected bool swigCMemOwn;

        internal CardDatabase(IntPtr cPtr, bool cMemoryOwn)
        {
            swigCMemOwn = cMemoryOwn;
            swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef getCPtr(CardDatabase obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~CardDatabase()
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
                        dbcrosswinPINVOKE.delete_CardDatabase(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        public CardDatabase() : this(dbcrosswinPINVOKE.new_CardDatabase(), true)
        {
        }

        /// <summary>
        /// Returns a new owning Card and never null. By contrast, findCard writes into a Card the
        /// caller supplies and reports the outcome as a bool.
        /// </summary>
        public Card findCard_v2(int mvid)
        {
            return new Card(dbcrosswinPINVOKE.CardDatabase_findCard_v2(swigCPtr, mvid), true);
        }

        /// <summary>
        /// The native open result is returned as is, and no pending-exception check follows this
        /// call.
        /// </summary>
        public bool open(string filename)
        {
            return dbcrosswinPINVOKE.CardDatabase_open(swigCPtr, filename);
        }

        public bool openReadWrite(string filename)
        {
            return dbcrosswinPINVOKE.CardDatabase_openReadWrite(swigCPtr, filename);
        }

        /// <summary>
        /// Hands an existing sqlite3 handle to the native database; a null wrapper becomes a zero
        /// pointer.
        /// </summary>
        public void openPtr(SWIGTYPE_p_sqlite3 db)
        {
            dbcrosswinPINVOKE.CardDatabase_openPtr(swigCPtr, SWIGTYPE_p_sqlite3.getCPtr(db));
        }

        /// <summary>
        /// res should be a live Card; a null res passes a zero pointer to native code.
        /// </summary>
        public bool findCard(int mvid, Card res)
        {
            bool ret = dbcrosswinPINVOKE.CardDatabase_findCard(swigCPtr, mvid, Card.getCPtr(res));
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// Always returns a new owning SearchCardResults, never null.
        /// </summary>
        public SearchCardResults findAllByName(string name)
        {
            return new SearchCardResults(dbcrosswinPINVOKE.CardDatabase_findAllByName(swigCPtr, name), true);
        }

        public bool findCardByName(string name, Card res)
        {
            bool ret = dbcrosswinPINVOKE.CardDatabase_findCardByName(swigCPtr, name, Card.getCPtr(res));
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        public bool findCardLikeName(string name, Card res)
        {
            bool ret = dbcrosswinPINVOKE.CardDatabase_findCardLikeName(swigCPtr, name, Card.getCPtr(res));
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        public bool findCardByNameAndSet(string name, string @set, Card res)
        {
            bool ret = dbcrosswinPINVOKE.CardDatabase_findCardByNameAndSet(swigCPtr, name, @set, Card.getCPtr(res));
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// Results go into the caller's SearchCardResults object rather than being returned.
        /// </summary>
        public void searchCards(SearchCardParams arg0, SearchCardResults results)
        {
            dbcrosswinPINVOKE.CardDatabase_searchCards(swigCPtr, SearchCardParams.getCPtr(arg0), SearchCardResults.getCPtr(results));
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        public bool loadCardProdMana(int mvid, CardProdMana mana)
        {
            bool ret = dbcrosswinPINVOKE.CardDatabase_loadCardProdMana(swigCPtr, mvid, CardProdMana.getCPtr(mana));
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// The returned wrapper does not own the handle, so disposing it leaves the connection with
        /// this database. It is null when the native pointer is zero.
        /// </summary>
        public SWIGTYPE_p_sqlite3 dbptr()
        {
            IntPtr cPtr = dbcrosswinPINVOKE.CardDatabase_dbptr(swigCPtr);
            return (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_sqlite3(cPtr, false);
        }

        public bool getCardDraftRec(int mvid, CardDraftRec rec)
        {
            bool ret = dbcrosswinPINVOKE.CardDatabase_getCardDraftRec(swigCPtr, mvid, CardDraftRec.getCPtr(rec));
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }
    }
}
