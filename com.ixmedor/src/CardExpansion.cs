/*
 * Wraps one native card-expansion object behind a managed handle, so its id, title, orb path, orb
 * checksum, orb URL and per-rarity icon paths can be read and set. Each accessor passes swigCPtr
 * to a matching dbcrosswinPINVOKE call. The swigCMemOwn flag decides whether Dispose, or the
 * finalizer that calls it, deletes the native object.
 */
namespace com.ixmedor
{
    using System;
    using System.Runtime.InteropServices;

    public class CardExpansion : IDisposable
    {
        /// <summary>
        /// Because a HandleRef holds this wrapper, the wrapper stays reachable while a native call
        /// runs, so the finalizer cannot free the object mid-call. Dispose sets it to zero.
        /// </summary>
        private HandleRef swigCPtr;
        /// <summary>
        /// True only when this wrapper must delete the native object. The public constructors pass
        /// true, and CardExpansionList.getExpansionById passes false.
        /// </summary>
        protected bool swigCMemOwn;

        internal CardExpansion(IntPtr cPtr, bool cMemoryOwn)
        {
            this.swigCMemOwn = cMemoryOwn;
            this.swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef getCPtr(CardExpansion obj)
        {
            // A null wrapper becomes a zero handle, so native code gets a null pointer instead of
            // the caller hitting a NullReferenceException on obj.swigCPtr.
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~CardExpansion()
        {
            Dispose();
        }

        public virtual void Dispose()
        {
            lock (this)
            {
                // Makes Dispose repeatable: once the handle is zero, later calls, including the
                // finalizer's, only suppress finalization.
                if (this.swigCPtr.Handle != IntPtr.Zero)
                {
                    if (swigCMemOwn)
                    {
                        // The flag is cleared before the native delete, so the delete runs at most
                        // once for this wrapper.
                        swigCMemOwn = false;
                        dbcrosswinPINVOKE.delete_CardExpansion(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        public CardExpansion() : this(dbcrosswinPINVOKE.new_CardExpansion__SWIG_0(), true)
        {
        }

        public CardExpansion(string aid, string atitle, string aorb, string aorbmd5) : this(dbcrosswinPINVOKE.new_CardExpansion__SWIG_1(aid, atitle, aorb, aorbmd5), true)
        {
            // The native layer may record an error while building the object from the four
            // strings. It is rethrown here, after the handle is stored.
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        public string getTitle()
        {
            return dbcrosswinPINVOKE.CardExpansion_getTitle(swigCPtr);
        }

        public string getId()
        {
            return dbcrosswinPINVOKE.CardExpansion_getId(swigCPtr);
        }

        public string getOrbPath()
        {
            return dbcrosswinPINVOKE.CardExpansion_getOrbPath(swigCPtr);
        }

        public string getOrbMd5()
        {
            return dbcrosswinPINVOKE.CardExpansion_getOrbMd5(swigCPtr);
        }

        public string getOrbUrl()
        {
            return dbcrosswinPINVOKE.CardExpansion_getOrbUrl(swigCPtr);
        }

        public void setIcon(string rarity, string path)
        {
            dbcrosswinPINVOKE.CardExpansion_setIcon(swigCPtr, rarity, path);
        }

        public string getIcon(string rarity)
        {
            return dbcrosswinPINVOKE.CardExpansion_getIcon(swigCPtr, rarity);
        }

        public string getDefaultIcon()
        {
            return dbcrosswinPINVOKE.CardExpansion_getDefaultIcon(swigCPtr);
        }
    }
}
