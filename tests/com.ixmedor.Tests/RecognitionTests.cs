/*
 * Tests the on-disk file cache and image recognition. FileCache stores bytes under a relative path
 * after an MD5 check and returns the full path, or an empty string when it has nothing. One test
 * races saves against loads on the same name. Recognition builds a grey block image per card and
 * writes them all to a model file. ImageAnalyzer then matches a noisy 223×310 colour crop back
 * against that file.
 */
using System.Text;
using com.ixmedor;
using Xunit;

namespace com.ixmedor.Tests;

public class RecognitionTests
{
    [Fact]
    public void FileSavedAndFoundAgainAndAWrongMd5Refused()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        var cache = new FileCache(dir);
        byte[] bytes = Encoding.ASCII.GetBytes("card image");
        // An empty string, not null, means nothing is cached.
        Assert.Equal("", cache.load("thumb/KTS/1010.jpg"));

        string path = cache.save("thumb/KTS/1010.jpg", bytes.Length, bytes, dbcrosswin.md5(bytes, bytes.Length));
        Assert.Equal(Path.Combine(dir, "thumb", "KTS", "1010.jpg"), path);
        Assert.Equal(path, cache.load("thumb/KTS/1010.jpg"));
        Assert.Equal("card image", File.ReadAllText(path));

        // A checksum that does not match the bytes makes save refuse, and it writes nothing that
        // load can find.
        Assert.Equal("", cache.save("thumb/KTS/1011.jpg", bytes.Length, bytes, "0123456789abcdef0123456789abcdef"));
        Assert.Equal("", cache.load("thumb/KTS/1011.jpg"));
        Assert.NotEqual("", cache.save("orbs/KTS.orb", bytes.Length, bytes, ""));
    }

    [Fact]
    public void ConcurrentSavesAndLoadsSeeWholeFiles()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        var cache = new FileCache(dir);
        byte[] bytes = Enumerable.Range(0, 200_000).Select(i => (byte)i).ToArray();
        string md5 = dbcrosswin.md5(bytes, bytes.Length);
        // Even indexes save and odd ones load. A load must see either nothing or a whole file
        // whose MD5 matches, never a partial write.
        Parallel.For(0, 40, i =>
        {
            if (i % 2 == 0)
            {
                Assert.NotEqual("", cache.save("big.bin", bytes.Length, bytes, md5));
            }
            else
            {
                string path = cache.load("big.bin");
                if (path != "") Assert.Equal(md5, dbcrosswin.md5File(path));
            }
        });
        // Only one file remains in the folder after all the saves.
        Assert.Single(Directory.GetFiles(dir));
    }

    private const int W = 16, H = 22;

    /// <summary>A synthetic card: a grey image of random blocks, W x H.</summary>
    private static byte[] Card(int seed)
    {
        var rnd = new Random(seed);
        var blocks = Enumerable.Range(0, 32).Select(_ => (byte)rnd.Next(256)).ToArray();
        // Pixel i sits at row i / W and column i % W; rows group by 3 and columns by 4 into an 8×4
        // grid of the 32 blocks. Example: i = 50 is row 3, column 2, so it takes block 1×4 + 0 =
        // 4.
        return Enumerable.Range(0, W * H).Select(i => blocks[(i / W / 3) * 4 + (i % W) / 4]).ToArray();
    }

    /// <summary>The card as the camera page crops it: 223x310, 3 bytes a pixel, with noise.</summary>
    private static byte[] Crop(byte[] card, int seed)
    {
        var rnd = new Random(seed);
        var crop = new byte[223 * 310 * 3];
        for (int y = 0; y < 310; y++)
            for (int x = 0; x < 223; x++)
            {
                // Nearest-neighbour scaling maps 223×310 onto W×H: y = 309 maps to row 21 and x =
                // 222 to column 15, so indexes stay inside the card. Each pixel gets ±60 noise and
                // each channel another ±10, clamped to a byte.
                int v = card[(y * H / 310) * W + x * W / 223] + rnd.Next(-60, 61);
                for (int c = 0; c < 3; c++) crop[(y * 223 + x) * 3 + c] = (byte)Math.Clamp(v + rnd.Next(-10, 11), 0, 255);
            }
        return crop;
    }

    [Fact]
    public void NoisyCropRecognisedAgainstAnOrbAndStrangersScoreUnderTheThreshold()
    {
        var cards = new Dictionary<int, byte[]> { [1010] = Card(1), [1011] = Card(2), [1012] = Card(3) };
        string orb = Path.Combine(Directory.CreateTempSubdirectory().FullName, "KTS.orb");
        // The test writes a header line with the size, then one line per card holding its id and
        // its pixels in hex.
        File.WriteAllLines(orb, new[] { $"orb 1 {W} {H}" }.Concat(cards.Select(kv => $"{kv.Key} {Convert.ToHexString(kv.Value)}")));

        var analyzer = new ImageAnalyzer();
        Assert.True(analyzer.loadModel(orb));
        byte[] crop = Crop(cards[1011], 7);
        ImageAnalyzerResult res = analyzer.analyze(crop, 223, 310);
        Assert.Equal(3, res.matchCount());
        Assert.Equal(1011, res.getMatch(0).mvid);
        Assert.True(res.getMatch(0).score > 50, $"score {res.getMatch(0).score}");
        // The right card scores above 50 and the next best below 15; an unknown card keeps every
        // match below 15.
        Assert.True(res.getMatch(1).score < 15);

        ImageAnalyzerResult stranger = analyzer.analyze(Crop(Card(99), 8), 223, 310);
        Assert.All(Enumerable.Range(0, stranger.matchCount()), i => Assert.True(stranger.getMatch(i).score < 15));

        Assert.True(analyzer.unloadModel(orb));
        // After unload no model is left, so nothing matches; a missing file fails to load.
        Assert.Equal(0, analyzer.analyze(crop, 223, 310).matchCount());
        Assert.False(analyzer.loadModel(orb + ".missing"));
    }
}
