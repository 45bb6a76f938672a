/*
 * Wraps a native card record, and every property and query forwards by handle to a
 * dbcrosswinPINVOKE entry point. Cards built with the public constructors own their native object,
 * and the copy constructor makes a new owned native object from another card's handle. The
 * FileInfo properties return wrappers that do not own their native data, so those results rely on
 * this card not being disposed. The string accessors and several methods check for a pending
 * native exception after the call and rethrow it. A Card is also passed as the res argument of
 * CardDatabase lookups.
 */
using System;
using System.Runtime.InteropServices;

namespace com.ixmedor
{
    public class Card : IDisposable
    {
        /// <summary>
        /// Native pointer wrapped in a HandleRef, so this card stays reachable while any native
        /// call using it runs.
        /// </summary>
        private HandleRef swigCPtr;
        /// <summary>
        /// Set by the constructor: true for cards created through the public constructors, and
        /// whatever the caller passes for the internal one.
        /// </summary>
        protected bool swigCMemOwn;

        internal Card(IntPtr cPtr, bool cMemoryOwn)
        {
            swigCMemOwn = cMemoryOwn;
            swigCPtr = new HandleRef(this, cPtr);
        }

        /// <summary>
        /// Lets other wrappers pass a card to native code; a null card becomes a zero pointer.
        /// </summary>
        internal static HandleRef getCPtr(Card obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~Card()
        {
            Dispose();
        }

        /// <summary>
        /// Runs under a lock on this instance. It frees the native card at most once and only if
        /// owned, then zeroes the handle so later member calls pass a zero pointer.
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
                        dbcrosswinPINVOKE.delete_Card(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Read-write string property backed by the native card; both accessors rethrow a pending
        /// native exception after the call.
        /// </summary>
        public string setTitle
        {
            set
            {
                dbcrosswinPINVOKE.Card_setTitle_set(swigCPtr, value);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            }
            get
            {
                string ret = dbcrosswinPINVOKE.Card_setTitle_get(swigCPtr);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            }
        }

        /// <summary>
        /// The getter returns null when the native pointer is zero, and otherwise a non-owning
        /// FileInfo, so disposing that result never frees this card's data. The setter passes the
        /// given wrapper's handle, with null becoming a zero pointer.
        /// </summary>
        public FileInfo thumb
        {
            set
            {
                dbcrosswinPINVOKE.Card_thumb_set(swigCPtr, FileInfo.getCPtr(value));
            }
            get
            {
                IntPtr cPtr = dbcrosswinPINVOKE.Card_thumb_get(swigCPtr);
                return (cPtr == IntPtr.Zero) ? null : new FileInfo(cPtr, false);
            }
        }

        /// <summary>
        /// Same ownership as thumb: the returned FileInfo borrows native data held by this card.
        /// </summary>
        public FileInfo art
        {
            set
            {
                dbcrosswinPINVOKE.Card_art_set(swigCPtr, FileInfo.getCPtr(value));
            }
            get
            {
                IntPtr cPtr = dbcrosswinPINVOKE.Card_art_get(swigCPtr);
                return (cPtr == IntPtr.Zero) ? null : new FileInfo(cPtr, false);
            }
        }

        /// <summary>
        /// Same pattern again: null for a zero pointer, otherwise a borrowing wrapper.
        /// </summary>
        public FileInfo reverse
        {
            set
            {
                dbcrosswinPINVOKE.Card_reverse_set(swigCPtr, FileInfo.getCPtr(value));
            }
            get
            {
                IntPtr cPtr = dbcrosswinPINVOKE.Card_reverse_get(swigCPtr);
                return (cPtr == IntPtr.Zero) ? null : new FileInfo(cPtr, false);
            }
        }

        public string gathererUrl
        {
            set
            {
                dbcrosswinPINVOKE.Card_gathererUrl_set(swigCPtr, value);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
            }
            get
            {
                string ret = dbcrosswinPINVOKE.Card_gathererUrl_get(swigCPtr);
                if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            }
        }

        /// <summary>
        /// Stores the symbol and path pair natively; the managed side only checks for a pending
        /// exception afterwards.
        /// </summary>
        public void addManaSymbolPath(string m, string path)
        {
            dbcrosswinPINVOKE.Card_addManaSymbolPath(swigCPtr, m, path);
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }

        /// <summary>
        /// Native symbol count. The indexed getters below do no managed range check, so n reaches
        /// native code as given.
        /// </summary>
        public int getManaSymbolsCount()
        {
            return dbcrosswinPINVOKE.Card_getManaSymbolsCount(swigCPtr);
        }

        public string getManaSymbol(int n)
        {
            return dbcrosswinPINVOKE.Card_getManaSymbol(swigCPtr, n);
        }

        public string getManaSymbolPath(int n)
        {
            return dbcrosswinPINVOKE.Card_getManaSymbolPath(swigCPtr, n);
        }

        /// <summary>
        /// Creates a fresh native card that this wrapper owns.
        /// </summary>
        public Card() : this(dbcrosswinPINVOKE.new_Card__SWIG_0(), true)
        {
        }

        public bool isEmpty()
        {
            return dbcrosswinPINVOKE.Card_isEmpty(swigCPtr);
        }

        public string name()
        {
            return dbcrosswinPINVOKE.Card_name(swigCPtr);
        }

        public string text()
        {
            return dbcrosswinPINVOKE.Card_text(swigCPtr);
        }

        public string expansion()
        {
            return dbcrosswinPINVOKE.Card_expansion(swigCPtr);
        }

        public string power()
        {
            return dbcrosswinPINVOKE.Card_power(swigCPtr);
        }

        public string toughness()
        {
            return dbcrosswinPINVOKE.Card_toughness(swigCPtr);
        }

        public string type()
        {
            return dbcrosswinPINVOKE.Card_type(swigCPtr);
        }

        public string rarity()
        {
            return dbcrosswinPINVOKE.Card_rarity(swigCPtr);
        }

        public string manaCost()
        {
            return dbcrosswinPINVOKE.Card_manaCost(swigCPtr);
        }

        public string cardnumber()
        {
            return dbcrosswinPINVOKE.Card_cardnumber(swigCPtr);
        }

        public int cardnumberint()
        {
            return dbcrosswinPINVOKE.Card_cardnumberint(swigCPtr);
        }

        public string thumbMd5()
        {
            return dbcrosswinPINVOKE.Card_thumbMd5(swigCPtr);
        }

        public string thumbPath()
        {
            return dbcrosswinPINVOKE.Card_thumbPath(swigCPtr);
        }

        public string artMd5()
        {
            return dbcrosswinPINVOKE.Card_artMd5(swigCPtr);
        }

        public string artPath()
        {
            return dbcrosswinPINVOKE.Card_artPath(swigCPtr);
        }

        public string reverseMd5()
        {
            return dbcrosswinPINVOKE.Card_reverseMd5(swigCPtr);
        }

        public string reversePath()
        {
            return dbcrosswinPINVOKE.Card_reversePath(swigCPtr);
        }

        public string manaSyms()
        {
            return dbcrosswinPINVOKE.Card_manaSyms(swigCPtr);
        }

        public int cmc()
        {
            return dbcrosswinPINVOKE.Card_cmc(swigCPtr);
        }

        public string typeAndPt()
        {
            return dbcrosswinPINVOKE.Card_typeAndPt(swigCPtr);
        }

        public int transformMvid()
        {
            return dbcrosswinPINVOKE.Card_transformMvid(swigCPtr);
        }

        public string specialType()
        {
            return dbcrosswinPINVOKE.Card_specialType(swigCPtr);
        }

        public bool isNightSide()
        {
            return dbcrosswinPINVOKE.Card_isNightSide(swigCPtr);
        }

        public bool isDaySide()
        {
            return dbcrosswinPINVOKE.Card_isDaySide(swigCPtr);
        }

        public bool isCreature()
        {
            return dbcrosswinPINVOKE.Card_isCreature(swigCPtr);
        }

        public bool isLand()
        {
            return dbcrosswinPINVOKE.Card_isLand(swigCPtr);
        }

        public bool isArtifact()
        {
            return dbcrosswinPINVOKE.Card_isArtifact(swigCPtr);
        }

        public bool isInstant()
        {
            return dbcrosswinPINVOKE.Card_isInstant(swigCPtr);
        }

        public bool isSorcery()
        {
            return dbcrosswinPINVOKE.Card_isSorcery(swigCPtr);
        }

        public bool isEnchantment()
        {
            return dbcrosswinPINVOKE.Card_isEnchantment(swigCPtr);
        }

        public bool isPlaneswalker()
        {
            return dbcrosswinPINVOKE.Card_isPlaneswalker(swigCPtr);
        }

        public bool content_warning()
        {
            return dbcrosswinPINVOKE.Card_content_warning(swigCPtr);
        }

        public bool isSplitCard()
        {
            return dbcrosswinPINVOKE.Card_isSplitCard(swigCPtr);
        }

        public int colorOrder()
        {
            return dbcrosswinPINVOKE.Card_colorOrder(swigCPtr);
        }

        /// <summary>
        /// Stores a quantity on the native card, which qty reads back; no managed check is made on
        /// the value.
        /// </summary>
        public void setQty(int qty)
        {
            dbcrosswinPINVOKE.Card_setQty(swigCPtr, qty);
        }

        public int qty()
        {
            return dbcrosswinPINVOKE.Card_qty(swigCPtr);
        }

        public int mvid()
        {
            return dbcrosswinPINVOKE.Card_mvid(swigCPtr);
        }

        public bool isBasicLand()
        {
            return dbcrosswinPINVOKE.Card_isBasicLand(swigCPtr);
        }

        /// <summary>
        /// The enum is cast to int for the native call, so its numeric values must match what the
        /// native side expects.
        /// </summary>
        public bool isFormatLegal(TournamentFormat fmt)
        {
            return dbcrosswinPINVOKE.Card_isFormatLegal(swigCPtr, (int)fmt);
        }

        /// <summary>
        /// Same int cast as isFormatLegal, using CardColor values.
        /// </summary>
        public bool isColor(CardColor clr)
        {
            return dbcrosswinPINVOKE.Card_isColor(swigCPtr, (int)clr);
        }

        /// <summary>
        /// Same int cast again, using CardIDColor values.
        /// </summary>
        public bool isColorID(CardIDColor clr)
        {
            return dbcrosswinPINVOKE.Card_isColorID(swigCPtr, (int)clr);
        }

        public int draftRating()
        {
            return dbcrosswinPINVOKE.Card_draftRating(swigCPtr);
        }

        public bool isMoneyRare()
        {
            return dbcrosswinPINVOKE.Card_isMoneyRare(swigCPtr);
        }

        /// <summary>
        /// Copy constructor: native code builds a new object from other, and this wrapper owns it.
        /// A null other passes a zero pointer, and any native exception is rethrown once
        /// construction finishes.
        /// </summary>
        public Card(Card other) : this(dbcrosswinPINVOKE.new_Card__SWIG_1(getCPtr(other)), true)
        {
            if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
        }
    }
}
