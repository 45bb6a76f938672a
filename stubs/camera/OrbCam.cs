// Stand-in for the card camera, a device that isn't rebuilt: it delivers a frame ten times a
// second, the picture camera.png (or .jpg) beside the program when there is one, else a grey frame.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;

namespace DeckedWpf.orbcam {
    public class OrbCam : IOrbCam {
        public static IOrbCam Instance { get; } = new OrbCam();

        private Timer mTimer;

        public void StartCapture(Action<Bitmap> onFrame, int boxW, int boxH) {
            StopCapture();
            string still = new[] { "camera.png", "camera.jpg" }.Select(f => Path.Combine(AppContext.BaseDirectory, f)).FirstOrDefault(File.Exists);
            mTimer = new Timer(_ => {
                Bitmap frame;
                if (still != null) {
                    frame = new Bitmap(still);
                } else {
                    // Large enough to hold the recognition box.
                    frame = new Bitmap(Math.Max(640, boxW), Math.Max(480, boxH));
                    using (Graphics g = Graphics.FromImage(frame)) {
                        g.Clear(Color.Gray);
                    }
                }
                onFrame(frame);
            }, null, 0, 100);
        }

        public void StopCapture() {
            mTimer?.Dispose();
            mTimer = null;
        }
    }
}
