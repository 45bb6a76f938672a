/*
 * A row of a collection price table that holds regular and foil counts and cent amounts plus a
 * header flag, and exposes totals and formatted prices computed from them.
 */
namespace DeckedWpf;

using com.ixmedor;

public class UiCollPriceRow
{
    public string Title { get; set; }
    public int RegCount { get; set; }
    public int RegCents { get; set; }
    public int FoilCount { get; set; }
    public int FoilCents { get; set; }
    public bool IsHeaderRow { get; set; }

    public CardPriceSource Src { get; set; }

    public UiCollPriceRow(string title, int regCount, int regCents, int foilCount, int foilCents, bool isHeaderRow, CardPriceSource src)
    {
        Title = title;
        RegCount = regCount;
        RegCents = regCents;
        FoilCount = foilCount;
        FoilCents = foilCents;
        IsHeaderRow = isHeaderRow;
        Src = src;
    }

    /// <summary>
    /// A null Src gives empty text instead of calling format, so rows built without a price source
    /// show blank prices.
    /// </summary>
    public string FmtedRegPrice => Src is null ? "" : Src.format(RegCents);
    public string FmtedFoilPrice => Src is null ? "" : Src.format(FoilCents);

    public int TotalCount => FoilCount + RegCount;
    /// <summary>
    /// Adds the cents as stored, so RegCents 150 and FoilCents 300 give 450; the counts are never
    /// multiplied in.
    /// </summary>
    public int TotalCents => RegCents + FoilCents;
    public string FmtedTotalPrice => Src is null ? "" : Src.format(TotalCents);
}
