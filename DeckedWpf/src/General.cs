/*
 * Helpers for the UI layer: a queue that limits how many async jobs run at once, display wrappers
 * for sort options, stats factors and deck-list headers, and a check for whether a deck has any
 * cards. TaskQueue holds one semaphore shared by all its Enqueue overloads, so every job passed to
 * one instance counts against the same limit.
 */
using System;
using System.Threading;

namespace DeckedWpf
{
    public class TaskQueue
    {
        SemaphoreSlim semaphore;
        /// <summary>
        /// The count is how many jobs may run at the same time; with the default of 1, jobs run one
        /// at a time.
        /// </summary>
        public TaskQueue(int count = 1) => semaphore = new SemaphoreSlim(count);

        public async System.Threading.Tasks.Task<T> Enqueue<T>(Func<System.Threading.Tasks.Task<T>> taskGenerator)
        {
            // The generator is invoked only after a slot is taken, so queued work does not start
            // early.
            await semaphore.WaitAsync();
            // Release sits in finally so a job that throws still frees its slot; otherwise later
            // callers would wait forever.
            try { return await taskGenerator.Invoke(); }
            finally { semaphore.Release(); }
        }

        public async System.Threading.Tasks.Task Enqueue(Func<System.Threading.Tasks.Task> taskGenerator)
        {
            await semaphore.WaitAsync();
            try { await taskGenerator.Invoke(); }
            finally { semaphore.Release(); }
        }

        public async System.Threading.Tasks.Task Enqueue(Action taskGenerator)
        {
            await semaphore.WaitAsync();
            // The action runs synchronously while it holds the slot.
            try { taskGenerator.Invoke(); return; }
            finally { semaphore.Release(); }
        }

    }

    public class UiSortDeckOption
    {
        public com.ixmedor.CardSortType SortType { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Returning Title lets list controls show the option's title.
        /// </summary>
        override public string ToString() => Title;
    }

    public class UiStatsAggregateItem
    {
        com.ixmedor.DeckStatsAggregate mAgg;
        int mIdx;

        public UiStatsAggregateItem(com.ixmedor.DeckStatsAggregate agg, int idx)
        {
            mAgg = agg;
            mIdx = idx;
        }

        /// <summary>
        /// Each property asks the aggregate again with the stored index, so values are read at
        /// access time rather than cached.
        /// </summary>
        public string Title => mAgg.factorTitle(mIdx);
        public double Percentage => mAgg.factorPercentage(mIdx);
        public int Total => mAgg.factorTotal(mIdx);
    }

    public static class DeckExtensions
    {
        /// <summary>
        /// If both the main and sideboard are empty, return true
        /// </summary>
        /// <param name="deck"></param>
        /// <returns></returns>
        public static bool IsEmpty(this com.ixmedor.Deck deck) => deck.main().totalQty() == 0 && deck.sb().totalQty() == 0;
    }

    /// <summary>
    /// For presenting headers in the deck listing
    /// </summary>
    public class UiDeckRowHeader
    {
        int mCount;
        string mTitle;

        public UiDeckRowHeader(string title, int count)
        {
            mCount = count;
            mTitle = title;
        }

        public int Count => mCount;
        public string Title => mTitle;

        public bool IsDataRow => false;
    }
}
