/*
 * Thin helpers over the native dbcrosswin wrapper types. InitDbCrossCore starts logging, logs a
 * first message, then installs the URL fetcher, and the other methods let those types be called in
 * extension-method style.
 */
namespace DeckedWpf;

using System.Collections.Generic;
using com.ixmedor;

using static com.ixmedor.dbcrosswin;

public static class DbCrossCoreExtensions
{
    public static void InitDbCrossCore()
    {
        DbCrossCoreLogging.InitLogging();
        log(LOGLEVEL_INFO, "Logging started");
        DbCrossCoreFetchUrl.InitFetchUrl();
    }

    /// <summary>
    /// Lazily yields rows by index and calls getRowCount again on every pass, so rows are fetched
    /// only as the caller enumerates.
    /// </summary>
    public static IEnumerable<SearchOptionRow> GetRows(this SearchOptionSection sect)
    {
        for (int i = 0; i < sect.getRowCount(); ++i)
        {
            yield return sect.getRow(i);
        }
    }

    public static string format(this CardPriceSource source, int cents)
    {
        return formatCents(source, cents);
    }

    public static int totalQtyForName(this CardCollection coll, CardDatabase db, string name)
    {
        // dbcrosswin is written out because an unqualified call here would find this extension
        // method itself before the static import.
        return dbcrosswin.totalQtyForName(coll, db, name);
    }

    public static string exportToCsv(this CardCollection coll, DbSystem sys, CardPriceSource source)
    {
        return dbcrosswin.exportToCsv(coll, sys, source);
    }
}
