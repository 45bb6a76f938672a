/*
 * Wraps a native draft recommendation record that holds an integer rating plus author and writeup
 * strings. An instance can be passed to CardDatabase.getCardDraftRec as its rec argument.
 */
using System;
using System.Runtime.InteropServices;

namespace com.ixmedor
{
    public class CardDraftRec : IDisposable
    {
        private HandleRef swigCPtr;
        protected bool swigCMemOwn;

        internal CardDraftRec(IntPtr cPtr, bool cMemoryOwn)
        {
            swigCMemOwn = cMemoryOwn;
            swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef getCPtr(CardDraftRec obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~CardDraftRec()
        {
            Dispose();
        }

        /// <summary>
        /// Safe to call more than once: the first call frees an owned native record and zeroes the
        /// handle, and later calls find the zero handle and skip the delete.
        /// </summary>
        public virtual void Dispose()
        {
            lock (this)
            {
                if (swigCPtr.Handle != IntPtr.Zero)
                {
                    if (swigCMemOwn)
                    {
                        swigCMemOwn = false;
                        dbcrosswinPINVOKE.delete_CardDraftRec(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Plain integer field; both accessors go straight to native code with no exception check.
        /// </summary>
        public int rating
        {
            set
            {
                dbcrosswinPINVOKE.CardDraftRec_rating_set(swigCPtr, value);
            }
            get
            {
                return dbcrosswinPINVOKE.CardDraftRec_rating_get(swigCPtr);
            }
        }

        /// <summary>
        /// String accessors rethrow a pending native exception after each call; writeup below works
        /// the same way.
        /// </summary>
        public string author
        {
            set
            {
                dbcrosswinPINVOKE.CardDraftRec_author_set(swigCPtr, value);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            }
            get
            {
                string ret = dbcrosswinPINVOKE.CardDraftRec_author_get(swigCPtr);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            }
        }

        public string writeup
        {
            set
            {
                dbcrosswinPINVOKE.CardDraftRec_writeup_set(swigCPtr, value);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            }
            get
            {
                string ret = dbcrosswinPINVOKE.CardDraftRec_writeup_get(swigCPtr);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            }
        }

        /// <summary>
        /// Creates a native record that this wrapper owns; Dispose or the finalizer frees it.
        /// </summary>
        public CardDraftRec() : this(dbcrosswinPINVOKE.new_CardDraftRec(), true)
        {
        }
    }
}
