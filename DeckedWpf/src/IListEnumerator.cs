/*
 * Walks an IList<T> by index to support foreach-style enumeration. MoveNext advances a cursor that
 * starts before the first element, Current reads the list at that cursor, and Reset rewinds it.
 * Each read goes to the list itself.
 */
using System;
using System.Collections.Generic;

namespace DeckedWpf {
    // Implements .NET IEnumerator over an IList
    public class IListEnumerator<T> : System.Collections.Generic.IEnumerator<T> {
        private System.Collections.Generic.IList<T> mSource;
        /// <summary>
        /// -1 means before the first element; the first MoveNext moves it to 0.
        /// </summary>
        private int mIdx = -1;

        public IListEnumerator(System.Collections.Generic.IList<T> src) {
            this.mSource = src;
        }
        #region IEnumerator implementation
        T System.Collections.Generic.IEnumerator<T>.Current {
            get { return this.mSource[this.mIdx]; }
        }

        void IDisposable.Dispose() {
        }

        object System.Collections.IEnumerator.Current {
            get { return this.mSource[this.mIdx]; }
        }

        bool System.Collections.IEnumerator.MoveNext() {
            this.mIdx++;
            return (this.mIdx < this.mSource.Count);
        }

        void System.Collections.IEnumerator.Reset() {
            this.mIdx = -1;
        }

        #endregion
    }
}
