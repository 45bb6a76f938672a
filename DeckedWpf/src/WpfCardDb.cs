/*
 * Process-wide access point to the card database, created lazily through Instance. The constructor
 * initialises the database in a folder under local application data, passing the bundled zip named
 * after DBDIR_VERSION with its expected hash, and throws if initialisation reports an error. Icons
 * for sets, rarities, mana symbols and price sources are looked up by path from the database and
 * cached per key in memory. Update checks fetch and parse remote update info. Card lookups run on
 * the thread pool while holding a lock on the database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Path = System.IO.Path;

namespace DeckedWpf {
    internal class WpfCardDb : ICardDatabase {
        public static string AppDataFolder {
            get {
                string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ixmedor");
                // CreateDirectory does nothing if the folder already exists, so every read of the
                // property guarantees the folder is present.
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public string BaseDbDir {
            get {
                string dir = Path.Combine(AppDataFolder, "dbdir");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        /// <summary>
        /// Picks the bundled file name, for example dbdir-209.zip next to the executable, and is
        /// passed to init along with it.
        /// </summary>
        public static int DBDIR_VERSION = 209;

        public static string INSTALLED_DBDIR_MD5 = "5ae7c5638e5c174a47391c20a06b0e08";

        /// <summary>
        /// One static HttpClient is shared by both update checks rather than created per request.
        /// </summary>
        static System.Net.Http.HttpClient http = new System.Net.Http.HttpClient();

        public async Task<com.ixmedor.DbDirUpdateInfo> CheckForUpdatesAsync() {
            // Network or HTTP failures surface as a faulted task; the main window checks the
            // task's Exception before using the result.
            string text = await http.GetStringAsync(com.ixmedor.dbcrosswin.getUpdateUrl());
            return dbSystem.parseUpdateInfo(text);
        }

        public async Task<com.ixmedor.DbDirUpdateInfo> CheckForBetaUpdatesAsync() {
            string text = await http.GetStringAsync(com.ixmedor.dbcrosswin.getBetaUpdateUrl());
            return dbSystem.parseUpdateInfo(text);
        }

        public int DbDirVersion {
            get {
                return dbSystem.getDbDirVersion();
            }
        }

        public com.ixmedor.CardPriceSourceManager Prices {
            get {
                return dbSystem.getPriceSource();
            }
        }

        public com.ixmedor.DbSystem DbSystem { get {
                return dbSystem;
            }}

        private Dictionary<string, ImageSource> mSetIconCache = new Dictionary<string, ImageSource>();
        private Dictionary<string, ImageSource> mPriceIconCache = new Dictionary<string, ImageSource>();
        private Dictionary<string, BitmapImage> mManaIconCache = new Dictionary<string, BitmapImage>();
        private static WpfCardDb GlobalInstance;
        private com.ixmedor.DbSystem dbSystem;

        public WpfCardDb() {
            dbSystem = new com.ixmedor.DbSystem();
            String inst = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, String.Format("dbdir-{0}.zip", DBDIR_VERSION));
            String res = dbSystem.init(BaseDbDir, inst, DBDIR_VERSION, INSTALLED_DBDIR_MD5);
            // A non-empty result string is the error message; throwing leaves Instance unassigned,
            // so the next read of Instance tries again.
            if (res.Length > 0) {
                throw new Exception(res);
            }
        }

        /// <summary>
        /// Lookup and load happen inside one lock on the cache, so two threads never load the same
        /// key at once. A null load is not stored, so a missing icon is retried on every request.
        /// </summary>
        private static T GetCachedIcon<T>(Dictionary<string, T> cache, string key, Func<T> srcFunc) {
            lock (cache) {
                T rv;
                if (cache.TryGetValue(key, out rv)) {
                    return rv;
                }
                rv = srcFunc();
                if (rv == null) {
                    return default(T);
                }
                cache[key] = rv;
                return rv;
            }
        }

        private BitmapImage img(string path) {
            try {
                // An empty path, or any failure building the Uri or the image, yields null, which
                // the cache then does not store.
                return (path.Length == 0) ? null : new BitmapImage(new Uri(path));
            } catch {
                return null;
            }
        }

        public ImageSource GetSetIcon(string exp) {
            return GetCachedIcon(mSetIconCache, exp, () => {
                return img(dbSystem.getSetIconPath(exp));
            });
        }

        public ImageSource GetSetIcon(string exp, string rare) {
            // Shares mSetIconCache with the one-argument form, keyed by the joined string: "ABC"
            // with "R" is stored as "ABC/R", apart from a set whose code is "ABCR".
            string key = exp + "/" + rare;
            return GetCachedIcon(mSetIconCache, key, () => {
                return img(dbSystem.getSetIconPath(exp, rare));
            });
        }

        public BitmapImage GetManaIcon(string m) {
            return GetCachedIcon(mManaIconCache, m, () => {
                return img(dbSystem.getManaSymbolPath(m));
            });
        }

        public ImageSource GetPriceIcon(com.ixmedor.CardPriceSource src) {
            string key = src.sourceId;
            return GetCachedIcon(mPriceIconCache, key, () => {
                return img(dbSystem.getPriceIconPath(key));
            });
        }

        public com.ixmedor.CardExpansionList ExpList { get {
                return dbSystem.getExpList();
            } }

        public void LockDb(LockDbDelegate dlg) {
            // Locking on the DbSystem object serialises every database call made through LockDb,
            // including the background lookups from LoadCardAsync.
            lock (dbSystem) {
                dlg(dbSystem.getDb());
            }
        }

        public Task<com.ixmedor.Card> LoadCardAsync(int mvid) {
            return Task.Run(() => {
                var card = new com.ixmedor.Card();
                bool found = false;
                LockDb((com.ixmedor.CardDatabase db) => {
                    // The delegate runs synchronously inside LockDb, so found is set before it is
                    // read below.
                    found = db.findCard(mvid, card);
                });
                // A card that is not found gives a null result rather than an empty Card.
                return (found == false) ? null : card;
            });
        }

        public static WpfCardDb Instance {
            get {
                // Built on first read, so the cost of initialisation and any exception it throws
                // fall on whichever caller asks first.
                if (GlobalInstance == null)
                    GlobalInstance = new WpfCardDb();
                return GlobalInstance;
            }
        }

    }
}
