/*
 * Wraps a native block of card expansions that has a title and an indexed list: pushExpansion adds
 * to the list and getExpansion reads from it. The public constructors own their native object, and
 * Dispose frees it at most once.
 */
using System;
using System.Runtime.InteropServices;

namespace com.ixmedor
{
    public class CardBlock : IDisposable
    {
        private HandleRef swigCPtr;
        protected bool swigCMemOwn;

        internal CardBlock(IntPtr cPtr, bool cMemoryOwn)
        {
            swigCMemOwn = cMemoryOwn;
            swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef getCPtr(CardBlock obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~CardBlock()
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
                        dbcrosswinPINVOKE.delete_CardBlock(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        public CardBlock() : this(dbcrosswinPINVOKE.new_CardBlock__SWIG_0(), true)
        {
        }

        /// <summary>
        /// Builds an owned block titled atitle; a pending native exception is rethrown after the
        /// object is created.
        /// </summary>
        public CardBlock(string atitle) : this(dbcrosswinPINVOKE.new_CardBlock__SWIG_1(atitle), true)
        {
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        public string getTitle()
        {
            return dbcrosswinPINVOKE.CardBlock_getTitle(swigCPtr);
        }

        public int getExpansionCount()
        {
            return dbcrosswinPINVOKE.CardBlock_getExpansionCount(swigCPtr);
        }

        /// <summary>
        /// Returns null for a zero pointer, and otherwise a non-owning CardExpansion that stays
        /// valid only while this block's native object does. i gets no managed bounds check.
        /// </summary>
        public CardExpansion getExpansion(int i)
        {
            IntPtr cPtr = dbcrosswinPINVOKE.CardBlock_getExpansion(swigCPtr, i);
            return (cPtr == IntPtr.Zero) ? null : new CardExpansion(cPtr, false);
        }

        /// <summary>
        /// Passes the expansion's handle to native code, with a null c becoming a zero pointer,
        /// then rethrows any pending native exception.
        /// </summary>
        public void pushExpansion(CardExpansion c)
        {
            dbcrosswinPINVOKE.CardBlock_pushExpansion(swigCPtr, CardExpansion.getCPtr(c));
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }
    }
}
