/*
 * Manages a native list of card expansions grouped into blocks. parseSetList fills it from a text
 * document; blocks can then be counted and fetched by index, and expansions looked up by id.
 * reverse and filter each return a separate native list that the new wrapper owns. getBlock and
 * getExpansionById return views that their wrappers never delete.
 */
namespace com.ixmedor
{
    using System;
    using System.Runtime.InteropServices;

    public class CardExpansionList : IDisposable
    {
        private HandleRef swigCPtr;
        protected bool swigCMemOwn;

        internal CardExpansionList(IntPtr cPtr, bool cMemoryOwn)
        {
            this.swigCMemOwn = cMemoryOwn;
            this.swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef getCPtr(CardExpansionList obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~CardExpansionList()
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
                        dbcrosswinPINVOKE.delete_CardExpansionList(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// The native result is returned directly. No pending-exception check follows, so a failed
        /// parse shows only as the bool.
        /// </summary>
        public bool parseSetList(string doc)
        {
            return dbcrosswinPINVOKE.CardExpansionList_parseSetList(swigCPtr, doc);
        }

        public int getBlockCount()
        {
            return dbcrosswinPINVOKE.CardExpansionList_getBlockCount(swigCPtr);
        }

        public CardBlock getBlock(int i)
        {
            IntPtr cPtr = dbcrosswinPINVOKE.CardExpansionList_getBlock(swigCPtr, i);
            // A zero pointer from native code becomes null. Otherwise the CardBlock wrapper is
            // built with ownership false, so disposing it frees nothing.
            return (cPtr == IntPtr.Zero) ? null : new CardBlock(cPtr, false);
        }

        public CardExpansion getExpansionById(string id)
        {
            IntPtr cPtr = dbcrosswinPINVOKE.CardExpansionList_getExpansionById(swigCPtr, id);
            return (cPtr == IntPtr.Zero) ? null : new CardExpansion(cPtr, false);
        }

        public CardExpansionList reverse()
        {
            // The result owns its native list. Dispose it to free that list now rather than at
            // finalization.
            return new CardExpansionList(dbcrosswinPINVOKE.CardExpansionList_reverse(swigCPtr), true);
        }

        public CardExpansionList filter(string txt)
        {
            // Like reverse, this yields an owning list. txt is passed to the native filter
            // unchanged, and this list's handle is passed as-is.
            return new CardExpansionList(dbcrosswinPINVOKE.CardExpansionList_filter(swigCPtr, txt), true);
        }

        public CardExpansionList() : this(dbcrosswinPINVOKE.new_CardExpansionList(), true)
        {
        }
    }
}
