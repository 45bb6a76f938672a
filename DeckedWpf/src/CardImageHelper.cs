/*
 * Provides a bindable card image that starts as a bundled placeholder and is replaced once the
 * real file is found in a local disk cache or downloaded. The constructor picks the thumbnail or
 * art path and md5, shows the matching placeholder and starts the fetch without waiting for it.
 * The fetch first asks the cache on a worker thread; only when the cache returns an empty name
 * does a WebClient download the file from the art base URL. Downloaded bytes are saved into the
 * cache with the md5, and the path that returns becomes Image, announced through PropertyChanged
 * as "Image".
 */
using com.ixmedor;
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;

namespace DeckedWpf
{
    public class CardImageHelper : INotifyPropertyChanged
    {
        private BitmapSource mBitmap;
        private static HttpClient Http = new HttpClient();
        /// <summary>
        /// Placeholders shared by every instance; the constructor shows one of them until a real
        /// image arrives.
        /// </summary>
        public static BitmapImage DefaultThumbnail = new BitmapImage(new Uri("/cardthumb.png", UriKind.Relative));
        public static BitmapImage DefaultCardBack = new BitmapImage(new Uri("/cardback.jpg", UriKind.Relative));
        public enum CardImageType
        {
            thumbnail,
            art,
        }
        public BitmapSource Image { get { return mBitmap; } }

        private string urlPath;
        private string urlMd5;
        /// <summary>
        /// One cache for all instances, created by the static constructor before any instance can
        /// use it.
        /// </summary>
        private static FileCache cache;

        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        private void PostImageChanged() {
            NotifyPropertyChanged("Image");
        }

        System.Net.WebClient webClient = new System.Net.WebClient();

        static CardImageHelper() {
            // The result looks like "<LocalApplicationData>\ixmedor\images"; CreateDirectory does
            // nothing when the folder already exists.
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ixmedor", "images");
            System.IO.Directory.CreateDirectory(path);
            cache = new com.ixmedor.FileCache(path);
        }

        public CardImageHelper(Card c, CardImageType imType)
        {
            if (imType == CardImageType.thumbnail) {
                mBitmap = DefaultThumbnail;
                urlPath = c.thumbPath();
                urlMd5 = c.thumbMd5();
            } else {
                mBitmap = DefaultCardBack;
                urlPath = c.artPath();
                urlMd5 = c.artMd5();
            }

            // The constructor returns with the placeholder in place, and bindings see the real
            // image later through the "Image" change notification.
            FetchImageAsync().ContinueWith(t => { 
            });
        }

        private void PostComplete(string path) {
            // An empty path means no file, such as a cache miss or a failed save, and the current
            // bitmap stays.
            if (path.Length == 0) {
                return;
            }

            mBitmap = new BitmapImage(new Uri(path));
            PostImageChanged();
        }

        private async Task PostDownload(byte [] bytes) {
            // The cache receives the bytes, their count and the expected md5; its returned path,
            // possibly empty, goes on to PostComplete.
            string path = await Task.Run(() => {
                return cache.save(urlPath, bytes.Length, bytes, urlMd5);
            });

            PostComplete(path);
        }

        private async Task FetchImageAsync()
        {
            // async - load from the local cache.
            string name = await Task.Run(() => { return cache.load(urlPath); } );

            // A non-empty name is a cached file, so nothing is downloaded.
            if (name.Length > 0) {
                PostComplete(name);
                return;
            }

            // With base URL "B" and urlPath "x/y.jpg", the request goes to "B/x/y.jpg".
            string url = dbcrosswin.getArtBaseUrl() + "/" + urlPath;

            webClient.DownloadDataCompleted += WebClient_DownloadDataCompleted;
            webClient.DownloadDataAsync(new Uri(url));
        }

        private void WebClient_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            // A cancelled or failed download leaves the placeholder shown and saves nothing.
            if (!e.Cancelled && e.Error == null) {
                byte [] bytes = e.Result;
                PostDownload(bytes).ContinueWith(t => {
                });
            }
        }

        public void Cancel() {
            // Has an effect only while a download is pending; its completion then reports
            // Cancelled and the placeholder stays.
            webClient.CancelAsync();
        }
    }
}
