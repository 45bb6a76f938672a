using com.ixmedor;

// Installs the card data shipped with the program into a folder of its own (beside this program),
// as the program's start does, then prints the card named on the command line.
string name = args.Length > 0 ? string.Join(" ", args) : "Thornback Wolf";
string baseDir = Path.Combine(AppContext.BaseDirectory, "dbdir");
Directory.CreateDirectory(baseDir);

var sys = new DbSystem();
// The md5 of dbdir-209.zip, as WpfCardDb.INSTALLED_DBDIR_MD5 gives it.
string res = sys.init(baseDir, Path.Combine(AppContext.BaseDirectory, "dbdir-209.zip"), 209, "5ae7c5638e5c174a47391c20a06b0e08");
if (res.Length > 0)
{
    Console.Error.WriteLine(res);
    return 1;
}

var card = new Card();
if (!sys.getDb().findCardByName(name, card) && !sys.getDb().findCardLikeName(name, card))
{
    Console.Error.WriteLine($"No card named {name}");
    return 2;
}
Console.WriteLine($"{card.name()}  {card.manaCost()}");
Console.WriteLine($"{card.typeAndPt()}");
Console.WriteLine($"{card.setTitle} ({card.expansion()}) #{card.cardnumber()}, rarity {card.rarity()}");
Console.WriteLine(card.text());
return 0;
