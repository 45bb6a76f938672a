using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using com.ixmedor;

namespace DeckedWpf.orbcam {
    /// <summary>
    /// Runs the core's recogniser for the card camera page: loads and unloads recognition models
    /// (a few at a time, CardCam_ThreadValue of them), recognises one crop at a time, and hands
    /// the matches to the page and its view model.
    /// </summary>
    public class OrbCamController {
        private readonly IOrbCamUI mUi;
        private readonly ICardDatabase mDb;
        private readonly ImageAnalyzer mAnalyzer = new ImageAnalyzer();
        private readonly TaskQueue mModels = new TaskQueue(Math.Max(1, MyConfig.Instance.CardCam_ThreadValue));
        private readonly SemaphoreSlim mBusy = new SemaphoreSlim(1, 1);
        private DateTime mLastChoice = DateTime.MinValue;

        /// <summary>
        /// Seconds during which the chooser does not open again.
        /// </summary>
        public double DupeDelay { get; set; }

        public OrbCamController(IOrbCamUI ui, ICardDatabase db) {
            mUi = ui;
            mDb = db;
        }

        public Task LoadModelAsync(string path) {
            return mModels.Enqueue(() => {
                if (!mAnalyzer.loadModel(path)) {
                    AppUtils.Log("Cannot load the model " + path);
                }
            });
        }

        public Task UnloadModelAsync(string path) {
            return mModels.Enqueue(() => { mAnalyzer.unloadModel(path); });
        }

        public Task UnloadAllAsync() {
            return mModels.Enqueue(() => mAnalyzer.unloadAll());
        }

        /// <summary>
        /// Runs job unless one is running; then the job is skipped, not queued.
        /// </summary>
        public async Task TryLockAsync(Func<Task> job) {
            if (!mBusy.Wait(0)) {
                return;
            }
            try {
                await job();
            } finally {
                mBusy.Release();
            }
        }

        /// <summary>
        /// Recognises a crop (3 bytes a pixel, rows packed). The page gets the matches at or over
        /// its threshold, best first, and opens the chooser when two of them score alike; the best
        /// match goes to the view model, which adds it to the scans.
        /// </summary>
        public void DoRecognize(byte[] bytes, int w, int h) {
            ImageAnalyzerResult result = mAnalyzer.analyze(bytes, w, h);
            var found = new List<MatchResult>();
            for (int i = 0; i < result.matchCount(); i++) {
                found.Add(result.getMatch(i));
            }
            int threshold = mUi.RecognitionThreshold;
            var items = found.Where(m => m.score >= threshold)
                .Select(m => new MatchResultItem { Card = mDb.LoadCardAsync(m.mvid).Result, Score = m.score })
                .Where(item => item.Card != null).ToList();
            double best = found.Count > 0 ? found[0].score : 0;
            bool choose = items.Count >= 2 && items[1].Score >= items[0].Score * 0.9 &&
                          (DateTime.Now - mLastChoice).TotalSeconds >= DupeDelay;
            if (choose) {
                mLastChoice = DateTime.Now;
            }
            mUi.RunOnMainThread(() => {
                mUi.ShowMatchTiming("Recognised in " + result.elapsedMs + " ms");
                mUi.ShowMatches(best, items, choose);
                if (found.Count > 0 && !choose) {
                    mUi.ViewModel.Recognizer_Match(found[0].mvid.ToString(), (int)best);
                }
            });
        }
    }
}
