/*
 * Holds helpers for System.Drawing bitmaps and a guard that runs an action only when no other run
 * is in progress. GetBytes copies a rectangle of 24-bit pixels into a byte array the caller
 * supplies, and unlocks the bitmap even if the copy throws.
 */
using com.ixmedor;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Runtime.InteropServices;

namespace DeckedWpf {
  internal class BitmapHelper : IDisposable {
    private Bitmap mBm;
    private BitmapData mBmData;
    public BitmapHelper(Bitmap bm) {
      mBm = bm;
    }

    public Bitmap Bitmap{ 
      get { 
        return mBm; 
      }
    }

    private void Lock() {
      if (mBmData == null) {
        Rectangle rec = new Rectangle(0, 0, mBm.Width, mBm.Height);
        mBmData = mBm.LockBits(rec, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
      }
    }

    public void Unlock() {
      if (mBmData != null) {
        mBm.UnlockBits(mBmData);
        mBmData = null;
      }
    }

    public void Dispose() {
      this.Unlock();
    }

    /// <summary>
    /// Rows are packed tightly at boxw*3 bytes each, with any stride padding left out, so ret needs
    /// at least boxw*boxh*3 bytes; a 10x2 box needs 60 bytes, and its second row starts at offset
    /// 30.
    /// </summary>
    public static void GetBytes(byte[] ret, Bitmap bm, int cx_start, int cy_start, int boxw, int boxh) {
      BitmapData bmData = null;
      try {
        Rectangle rec = new Rectangle(cx_start, cy_start, boxw, boxh);
        bmData = bm.LockBits(rec, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
        for (int k = 0; k < boxh; ++k) {
          int offsetSrc = k * bmData.Stride;
          int offsetDst = k * boxw * 3;
          Marshal.Copy(IntPtr.Add(bmData.Scan0, offsetSrc), ret, offsetDst, boxw * 3);
        }
      } finally {
        if (bmData != null) {
          bm.UnlockBits(bmData);
        }
      }
    }
  }


  public class BusyLock {
    private Semaphore mSem = new Semaphore(1, 1);
    public void TryLock(Action act) {
      // WaitOne(0) does not block: if another caller is already inside act, this call returns at
      // once without running act.
      if (mSem.WaitOne(0)) {
        try{ 
          act();
        } finally {
          mSem.Release();
        }
      }
    }
  }
}
