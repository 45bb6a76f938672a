/*
 * Exposes free native functions as static methods. Each method turns its wrapper arguments into
 * raw handles with getCPtr, makes one native call and returns the result, wrapping native pointers
 * in managed objects where needed. Many methods then rethrow an exception the native call left
 * pending; others, such as formatCents, exportToCsv, md5, log and the URL getters, return without
 * that check. priceDeck, split, findDbDir, importDbDir2 and parseUpdateInfo build a new wrapper on
 * each call with true as its ownership argument, while fetchNext returns a wrapper built with
 * false, or null. The constant fields are read from native code once, when the class is
 * initialized.
 */
using System;

namespace com.ixmedor {
public class dbcrosswin {
  /// <summary>
  /// cents is passed as a plain int with no range check on this side, and no pending native
  /// exception is rethrown.
  /// </summary>
  public static string formatCents(CardPriceSource source, int cents) {
    string ret = dbcrosswinPINVOKE.formatCents(CardPriceSource.getCPtr(source), cents);
    return ret;
  }

  /// <summary>
  /// The bool comes straight from native code. If that call left an exception pending, it is thrown
  /// instead of the result. dest is passed only as a handle.
  /// </summary>
  public static bool parsePricingJson(string src, string iconBasePath, CardPriceSourceManager dest) {
    bool ret = dbcrosswinPINVOKE.parsePricingJson(src, iconBasePath, CardPriceSourceManager.getCPtr(dest));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns nothing, so any result can reach the caller only through the Deck objects whose
  /// handles are passed in beside original.
  /// </summary>
  public static void computeMissing(CardCollection coll, CardDatabase db, Deck original, Deck missing, Deck remaining) {
    dbcrosswinPINVOKE.computeMissing(CardCollection.getCPtr(coll), CardDatabase.getCPtr(db), Deck.getCPtr(original), Deck.getCPtr(missing), Deck.getCPtr(remaining));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Unlike totalQtyForSearch below, this method does not check for a pending native exception
  /// after the call.
  /// </summary>
  public static int totalQtyForName(CardCollection coll, CardDatabase db, string cardname) {
    int ret = dbcrosswinPINVOKE.totalQtyForName(CardCollection.getCPtr(coll), CardDatabase.getCPtr(db), cardname);
    return ret;
  }

  public static int totalQtyForSearch(CardCollection coll, SearchCardResults results) {
    int ret = dbcrosswinPINVOKE.totalQtyForSearch(CardCollection.getCPtr(coll), SearchCardResults.getCPtr(results));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Takes three handles and returns the native string as it is, with no pending-exception check.
  /// </summary>
  public static string exportToCsv(CardCollection coll, DbSystem db, CardPriceSource priceSource) {
    string ret = dbcrosswinPINVOKE.exportToCsv(CardCollection.getCPtr(coll), DbSystem.getCPtr(db), CardPriceSource.getCPtr(priceSource));
    return ret;
  }

  public static void addDeck(CardCollection coll, Deck deck) {
    dbcrosswinPINVOKE.addDeck(CardCollection.getCPtr(coll), Deck.getCPtr(deck));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The native result is wrapped, with true as its ownership argument, before the
  /// pending-exception check runs.
  /// </summary>
  public static CollectionReport priceDeck(Deck deck, DbSystem db, CardPriceSource priceSource, CardCollection coll) {
    CollectionReport ret = new CollectionReport(dbcrosswinPINVOKE.priceDeck(Deck.getCPtr(deck), DbSystem.getCPtr(db), CardPriceSource.getCPtr(priceSource), CardCollection.getCPtr(coll)), true);
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The URL string is returned as the native side builds it, with no pending-exception check.
  /// </summary>
  public static string buyDeckUrl(CardPriceSource priceSource, Deck deck) {
    string ret = dbcrosswinPINVOKE.buyDeckUrl(CardPriceSource.getCPtr(priceSource), Deck.getCPtr(deck));
    return ret;
  }

  /// <summary>
  /// A zero pointer becomes null. A nonzero one is wrapped with false as its ownership argument,
  /// and then the pending-exception check runs.
  /// </summary>
  public static SearchCardResults fetchNext(Searcher searcher, CardDatabase db) {
    IntPtr cPtr = dbcrosswinPINVOKE.fetchNext(Searcher.getCPtr(searcher), CardDatabase.getCPtr(db));
    SearchCardResults ret = (cPtr == IntPtr.Zero) ? null : new SearchCardResults(cPtr, false);
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// getTotalCount, hasNext, addNext and getMvid each pass the searcher handle, plus res or row,
  /// and each rethrows a pending native exception.
  /// </summary>
  public static int getTotalCount(Searcher searcher) {
    int ret = dbcrosswinPINVOKE.getTotalCount(Searcher.getCPtr(searcher));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static bool hasNext(Searcher searcher) {
    bool ret = dbcrosswinPINVOKE.hasNext(Searcher.getCPtr(searcher));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static void addNext(Searcher searcher, SearchCardResults res) {
    dbcrosswinPINVOKE.addNext(Searcher.getCPtr(searcher), SearchCardResults.getCPtr(res));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// row goes to native code without a range check on this side.
  /// </summary>
  public static int getMvid(Searcher searcher, int row) {
    int ret = dbcrosswinPINVOKE.getMvid(Searcher.getCPtr(searcher), row);
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// state travels as an opaque handle to a native vector of strings, so this side never reads its
  /// contents.
  /// </summary>
  public static string getSearchText(string cat, SWIGTYPE_p_vectorT_std__string_t state) {
    string ret = dbcrosswinPINVOKE.getSearchText(cat, SWIGTYPE_p_vectorT_std__string_t.getCPtr(state));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// arg1 is passed only as a handle. The text is built on the native side, and a pending exception
  /// from that call is rethrown.
  /// </summary>
  public static string getText(SearchOptionCategory cat, SearchOptionsState arg1) {
    string ret = dbcrosswinPINVOKE.getText(SearchOptionCategory.getCPtr(cat), SearchOptionsState.getCPtr(arg1));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static int getSelectedRow(SearchOptionSection sect, SearchOptionsState arg1) {
    int ret = dbcrosswinPINVOKE.getSelectedRow(SearchOptionSection.getCPtr(sect), SearchOptionsState.getCPtr(arg1));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Overload resolution chooses the native entry point. This row-and-bool form calls
  /// apply__SWIG_0, and the three-argument form below calls apply__SWIG_1.
  /// </summary>
  public static void apply(SearchOptionsState arg0, SearchOptionRow row, bool set) {
    dbcrosswinPINVOKE.apply__SWIG_0(SearchOptionsState.getCPtr(arg0), SearchOptionRow.getCPtr(row), set);
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public static bool isApplied(SearchOptionsState arg0, SearchOptionRow row) {
    bool ret = dbcrosswinPINVOKE.isApplied(SearchOptionsState.getCPtr(arg0), SearchOptionRow.getCPtr(row));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static bool isSearchingColl(SearchOptionsState arg0) {
    bool ret = dbcrosswinPINVOKE.isSearchingColl(SearchOptionsState.getCPtr(arg0));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same shape as isSearchingColl: one state handle in and a native bool out, with a pending
  /// exception rethrown.
  /// </summary>
  public static bool isSearchingCollFoils(SearchOptionsState arg0) {
    bool ret = dbcrosswinPINVOKE.isSearchingCollFoils(SearchOptionsState.getCPtr(arg0));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static void searchCollQty(SearchOptionsState state) {
    dbcrosswinPINVOKE.searchCollQty(SearchOptionsState.getCPtr(state));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// cat is a plain string, and neither this nor isSingleChoiceCategory checks for a pending native
  /// exception.
  /// </summary>
  public static bool isExpansionCategory(string cat) {
    bool ret = dbcrosswinPINVOKE.isExpansionCategory(cat);
    return ret;
  }

  public static bool isSingleChoiceCategory(string cat) {
    bool ret = dbcrosswinPINVOKE.isSingleChoiceCategory(cat);
    return ret;
  }

  /// <summary>
  /// Takes the params, state and collection handles together, so this call is where state and
  /// collection reach the native search parameters.
  /// </summary>
  public static void apply(SearchCardParams arg0, SearchOptionsState state, CardCollection coll) {
    dbcrosswinPINVOKE.apply__SWIG_1(SearchCardParams.getCPtr(arg0), SearchOptionsState.getCPtr(state), CardCollection.getCPtr(coll));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The string returned here and the one deserialize accepts are both handled entirely by native
  /// code.
  /// </summary>
  public static string serialize(SearchOptionsState state) {
    string ret = dbcrosswinPINVOKE.serialize(SearchOptionsState.getCPtr(state));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static void deserialize(SearchOptionsState state, string inputs) {
    dbcrosswinPINVOKE.deserialize(SearchOptionsState.getCPtr(state), inputs);
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// getSetIconPath has three overloads, each mapped to its own native function. This two-path form
  /// and the rarity form below take an expansion list; the two-string form takes an icon name.
  /// </summary>
  public static string getSetIconPath(string basePath, CardExpansionList expList, string exp) {
    string ret = dbcrosswinPINVOKE.getSetIconPath__SWIG_0(basePath, CardExpansionList.getCPtr(expList), exp);
    return ret;
  }

  public static string getSetIconPath(string basePath, CardExpansionList expList, string exp, string rarity) {
    string ret = dbcrosswinPINVOKE.getSetIconPath__SWIG_1(basePath, CardExpansionList.getCPtr(expList), exp, rarity);
    return ret;
  }

  /// <summary>
  /// Unlike logInfo, this call does not check for a pending native exception.
  /// </summary>
  public static void log(int loglevel, string msg) {
    dbcrosswinPINVOKE.log(loglevel, msg);
  }

  /// <summary>
  /// Read once from native code at class initialization, so the values are fixed for the life of
  /// the process and come from the native side rather than literals here.
  /// </summary>
  public static readonly int SORT_BY_CMC = dbcrosswinPINVOKE.SORT_BY_CMC_get();
  public static readonly int SORT_BY_NAME = dbcrosswinPINVOKE.SORT_BY_NAME_get();
  public static readonly int SORT_BY_COLOR = dbcrosswinPINVOKE.SORT_BY_COLOR_get();
  public static readonly int SORT_BY_NUMBER = dbcrosswinPINVOKE.SORT_BY_NUMBER_get();
  public static readonly int HIDE_CONTENT = dbcrosswinPINVOKE.HIDE_CONTENT_get();
  public static readonly int SHOW_CONTENT = dbcrosswinPINVOKE.SHOW_CONTENT_get();
  public static readonly string SEARCH_PARAM_EXPANSION = dbcrosswinPINVOKE.SEARCH_PARAM_EXPANSION_get();
  public static readonly string SEARCH_PARAM_RARITY = dbcrosswinPINVOKE.SEARCH_PARAM_RARITY_get();
  public static readonly string SEARCH_PARAM_FORMAT = dbcrosswinPINVOKE.SEARCH_PARAM_FORMAT_get();
  public static readonly string SEARCH_PARAM_COLOR = dbcrosswinPINVOKE.SEARCH_PARAM_COLOR_get();
  public static readonly string SEARCH_PARAM_COLORID = dbcrosswinPINVOKE.SEARCH_PARAM_COLORID_get();
  public static readonly string SEARCH_PARAM_PRODCOLOR = dbcrosswinPINVOKE.SEARCH_PARAM_PRODCOLOR_get();
  public static readonly string SEARCH_PARAM_POWER = dbcrosswinPINVOKE.SEARCH_PARAM_POWER_get();
  public static readonly string SEARCH_PARAM_TOUGHNESS = dbcrosswinPINVOKE.SEARCH_PARAM_TOUGHNESS_get();
  public static readonly string SEARCH_PARAM_CMC = dbcrosswinPINVOKE.SEARCH_PARAM_CMC_get();
  public static readonly string SEARCH_PARAM_CARDTYPE = dbcrosswinPINVOKE.SEARCH_PARAM_CARDTYPE_get();
  public static readonly int LOGLEVEL_DEBUG = dbcrosswinPINVOKE.LOGLEVEL_DEBUG_get();
  public static readonly int LOGLEVEL_INFO = dbcrosswinPINVOKE.LOGLEVEL_INFO_get();
  public static readonly int LOGLEVEL_WARN = dbcrosswinPINVOKE.LOGLEVEL_WARN_get();
  public static readonly int LOGLEVEL_ERROR = dbcrosswinPINVOKE.LOGLEVEL_ERROR_get();

  /// <summary>
  /// Passes the filename straight to native code and returns nothing, with no pending-exception
  /// check.
  /// </summary>
  public static void register_file_logger(string filename) {
    dbcrosswinPINVOKE.register_file_logger(filename);
  }

  public static void logInfo(string msg) {
    dbcrosswinPINVOKE.logInfo(msg);
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  public static string boolToString(bool b) {
    string ret = dbcrosswinPINVOKE.boolToString(b);
    return ret;
  }

  public static string intToString(int i) {
    string ret = dbcrosswinPINVOKE.intToString(i);
    return ret;
  }

  /// <summary>
  /// def is passed unchanged to native code, and a pending exception from the conversion is
  /// rethrown.
  /// </summary>
  public static int stringToInt(string s, int def) {
    int ret = dbcrosswinPINVOKE.stringToInt(s, def);
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns void, so any output can only come back through the dest handle.
  /// </summary>
  public static void serializePropertyFile(SWIGTYPE_p_mapT_std__string_std__string_t data, SWIGTYPE_p_std__string dest) {
    dbcrosswinPINVOKE.serializePropertyFile(SWIGTYPE_p_mapT_std__string_std__string_t.getCPtr(data), SWIGTYPE_p_std__string.getCPtr(dest));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// dest is a handle to a native map. The returned bool comes from native code, and a pending
  /// exception is rethrown instead.
  /// </summary>
  public static bool deserializePropertyFile(string src, SWIGTYPE_p_mapT_std__string_std__string_t dest) {
    bool ret = dbcrosswinPINVOKE.deserializePropertyFile(src, SWIGTYPE_p_mapT_std__string_std__string_t.getCPtr(dest));
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static string lower(string str) {
    string ret = dbcrosswinPINVOKE.lower(str);
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static bool isint(string str) {
    bool ret = dbcrosswinPINVOKE.isint(str);
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unlike lower above, this method does not check for a pending native exception.
  /// </summary>
  public static string tolowerc(string s) {
    string ret = dbcrosswinPINVOKE.tolowerc(s);
    return ret;
  }

  public static string trim(string s) {
    string ret = dbcrosswinPINVOKE.trim(s);
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static bool startsWith(string s, string check) {
    bool ret = dbcrosswinPINVOKE.startsWith(s, check);
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static string slugify(string s) {
    string ret = dbcrosswinPINVOKE.slugify(s);
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native vector is wrapped with true as its ownership argument. delim is a single C# char
  /// handed to native code.
  /// </summary>
  public static SWIGTYPE_p_vectorT_std__string_t split(string s, char delim) {
    SWIGTYPE_p_vectorT_std__string_t ret = new SWIGTYPE_p_vectorT_std__string_t(dbcrosswinPINVOKE.split(s, delim), true);
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static string escapeUrl(string s) {
    string ret = dbcrosswinPINVOKE.escapeUrl(s);
    if (dbcrosswinPINVOKE.SWIGPendingException.Pending) throw dbcrosswinPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the native string without a pending-exception check.
  /// </summary>
  public static string readFile(string file) {
    string ret = dbcrosswinPINVOKE.readFile(file);
    return ret;
  }

  /// <summary>
  /// The tick value is returned as a long straight from native code, with no conversion on this
  /// side.
  /// </summary>
  public static long ticksNow() {
    long ret = dbcrosswinPINVOKE.ticksNow();
    return ret;
  }

  /// <summary>
  /// len is passed beside the array and is never compared with loadmem_bytes.Length on the managed
  /// side.
  /// </summary>
  public static string md5(byte[] loadmem_bytes, int len) {
    string ret = dbcrosswinPINVOKE.md5(loadmem_bytes, len);
    return ret;
  }

  public static string md5File(string path) {
    string ret = dbcrosswinPINVOKE.md5File(path);
    return ret;
  }

  /// <summary>
  /// Returns a string from native code, with no pending-exception check.
  /// </summary>
  public static string unzip(string path, string dest) {
    string ret = dbcrosswinPINVOKE.unzip(path, dest);
    return ret;
  }

  /// <summary>
  /// Wraps the native result with true as its ownership argument and without the zero check that
  /// fetchNext makes.
  /// </summary>
  public static DbDir findDbDir(string path) {
    DbDir ret = new DbDir(dbcrosswinPINVOKE.findDbDir(path), true);
    return ret;
  }

  public static string importDbDir(string basePath, string srcZip, string md5) {
    string ret = dbcrosswinPINVOKE.importDbDir(basePath, srcZip, md5);
    return ret;
  }

  /// <summary>
  /// Takes the same arguments as importDbDir, but wraps the result in an ImportDbDirResult with
  /// true as its ownership argument instead of returning a string.
  /// </summary>
  public static ImportDbDirResult importDbDir2(string basePath, string srcZip, string md5) {
    ImportDbDirResult ret = new ImportDbDirResult(dbcrosswinPINVOKE.importDbDir2(basePath, srcZip, md5), true);
    return ret;
  }

  /// <summary>
  /// This getter and the five below it take no arguments and return the native string without an
  /// exception check.
  /// </summary>
  public static string getArtBaseUrl() {
    string ret = dbcrosswinPINVOKE.getArtBaseUrl();
    return ret;
  }

  public static string getOrbBaseUrl() {
    string ret = dbcrosswinPINVOKE.getOrbBaseUrl();
    return ret;
  }

  public static string getUpdateUrl() {
    string ret = dbcrosswinPINVOKE.getUpdateUrl();
    return ret;
  }

  public static string getBetaUpdateUrl() {
    string ret = dbcrosswinPINVOKE.getBetaUpdateUrl();
    return ret;
  }

  public static string getContactUrl() {
    string ret = dbcrosswinPINVOKE.getContactUrl();
    return ret;
  }

  public static string getFaqUrl() {
    string ret = dbcrosswinPINVOKE.getFaqUrl();
    return ret;
  }

  /// <summary>
  /// This helper and the three below it each take dbdirPath first and return a native string
  /// without an exception check.
  /// </summary>
  public static string getCardDatabasePath(string dbdirPath) {
    string ret = dbcrosswinPINVOKE.getCardDatabasePath(dbdirPath);
    return ret;
  }

  public static string getSetListPath(string dbdirPath) {
    string ret = dbcrosswinPINVOKE.getSetListPath(dbdirPath);
    return ret;
  }

  public static string getSetIconPath(string dbdirPath, string icon) {
    string ret = dbcrosswinPINVOKE.getSetIconPath__SWIG_2(dbdirPath, icon);
    return ret;
  }

  public static string getManaSymbolPath(string dbdirPath, string mana) {
    string ret = dbcrosswinPINVOKE.getManaSymbolPath(dbdirPath, mana);
    return ret;
  }

  /// <summary>
  /// data goes to native code, and the result is wrapped with true as its ownership argument and no
  /// zero check.
  /// </summary>
  public static DbDirUpdateInfo parseUpdateInfo(string data) {
    DbDirUpdateInfo ret = new DbDirUpdateInfo(dbcrosswinPINVOKE.parseUpdateInfo(data), true);
    return ret;
  }

}

}
