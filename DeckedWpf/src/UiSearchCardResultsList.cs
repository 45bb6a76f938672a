/*
 * Presents a card search result set as a read-only list of UiCardRow objects for WPF binding,
 * building each row only the first time its index is read. The constructor sizes a row cache from
 * the result count. The indexer fills that cache on demand, passing the collection, the result set
 * and the index to each new row. NotifyCollQtyChanged walks the cache and refreshes only rows
 * already built. Every member that edits or searches the list throws NotSupportedException.
 */
using System;
using System.Collections.Generic;

namespace DeckedWpf
{
    /// <summary>
    /// Adapts a search result set as an IList<UiCardRow> for easy binding in WPF
    /// </summary>
    public class UiSearchCardResultsList : IList<UiCardRow>
    {
        private com.ixmedor.SearchCardResults mResults;
        private UiCollection mColl;

        /// <summary>
        /// Row cache with one slot per result; a null slot means that row has not been built yet.
        /// </summary>
        private UiCardRow[] mCards;

        public UiSearchCardResultsList(UiCollection coll, com.ixmedor.SearchCardResults ares)
        {
            mColl = coll;
            mResults = ares;
            mCards = new UiCardRow[mResults.count()];
            
        }

        /// <summary>
        /// Refreshes the collection quantity shown by each row created so far; null slots are
        /// skipped because those rows do not exist yet.
        /// </summary>
        public void NotifyCollQtyChanged()
        {
            for(int i=0;i<mCards.Length; i++)
            {
                if(mCards[i]!=null)
                {
                    mCards[i].RefreshCollQty();
                }
            }
        }

        public UiCardRow this[int index]
        {
            get
            {
                // The first read of an index builds its row, and later reads return that same
                // instance, so reading index 3 twice yields one object.
                if (mCards[index] == null)
                {
                    mCards[index] = new UiCardRow(mColl, mResults, index);
                }

                return mCards[index];
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        int IList<UiCardRow>.IndexOf(UiCardRow item)
        {
            throw new NotSupportedException();
        }

        void IList<UiCardRow>.Insert(int index, UiCardRow item)
        {
            throw new NotSupportedException();
        }

        void IList<UiCardRow>.RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        void ICollection<UiCardRow>.Add(UiCardRow item)
        {
            throw new NotSupportedException();
        }

        void ICollection<UiCardRow>.Clear()
        {
            throw new NotSupportedException();
        }

        bool ICollection<UiCardRow>.Contains(UiCardRow item)
        {
            throw new NotSupportedException();
        }

        void ICollection<UiCardRow>.CopyTo(UiCardRow[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Asks the result set for its count on each call rather than using the cache length.
        /// </summary>
        public int Count
        {
            get
            {
                return mResults.count();
            }
        }

        /// <summary>
        /// Reports read-only, in line with the edit members that throw.
        /// </summary>
        bool ICollection<UiCardRow>.IsReadOnly
        {
            get
            {
                return true;
            }
        }

        bool ICollection<UiCardRow>.Remove(UiCardRow item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Both enumerators wrap this list in an IListEnumerator.
        /// </summary>
        System.Collections.Generic.IEnumerator<UiCardRow> System.Collections.Generic.IEnumerable<UiCardRow>.GetEnumerator()
        {
            return new IListEnumerator<UiCardRow>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new IListEnumerator<UiCardRow>(this);
        }
    }
}
