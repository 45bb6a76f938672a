using System;
using System.Collections.Generic;
using System.Drawing;

namespace DeckedWpf.orbcam {
    /// <summary>
    /// A camera: frames reach onFrame off the UI thread until StopCapture.
    /// </summary>
    public interface IOrbCam {
        void StartCapture(Action<Bitmap> onFrame, int boxW, int boxH);
        void StopCapture();
    }

    /// <summary>
    /// The card camera page as the controller reports to it.
    /// </summary>
    public interface IOrbCamUI {
        void RunOnMainThread(Action act);
        void ShowMatches(double score, IEnumerable<MatchResultItem> matches, bool chooseMatch);
        void ShowMatchTiming(string display);
        OrbCamViewModel ViewModel { get; }
        int RecognitionThreshold { get; }
    }
}
