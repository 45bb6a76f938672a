#!/usr/bin/env python3
"""Makes ../dbdir-209.zip, the card data the program installs on first start, from the files
beside this script: cards.sql (the card database), setlist.json, pricing.json, version.txt, and
blank placeholder icons. Prints the zip's md5, which WpfCardDb.INSTALLED_DBDIR_MD5 must hold."""
import hashlib, os, sqlite3, struct, tempfile, zipfile, zlib

HERE = os.path.dirname(os.path.abspath(__file__))
VERSION = open(os.path.join(HERE, "version.txt")).read().strip()
ZIP = os.path.join(HERE, "..", "dbdir-%s.zip" % VERSION)
STAMP = (2026, 1, 1, 0, 0, 0)


def blank_png():
    """A 1x1 transparent PNG."""
    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))
    ihdr = struct.pack(">IIBBBBB", 1, 1, 8, 6, 0, 0, 0)
    return b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", ihdr) + chunk(b"IDAT", zlib.compress(b"\0\0\0\0\0")) + chunk(b"IEND", b"")


def main():
    with tempfile.TemporaryDirectory() as tmp:
        db = os.path.join(tmp, "cards.sqlite")
        con = sqlite3.connect(db)
        con.executescript(open(os.path.join(HERE, "cards.sql"), encoding="utf-8").read())
        con.commit()
        con.close()
        files = {"cards.sqlite": open(db, "rb").read()}
        for name in ("setlist.json", "pricing.json", "version.txt"):
            files[name] = open(os.path.join(HERE, name), "rb").read()
        png = blank_png()
        for exp in ("KTS", "KTR", "HVN"):
            for suffix in ("", "-c", "-u", "-r", "-m"):
                files["icons/%s%s.png" % (exp, suffix)] = png
        files["icons/cardshark.png"] = png
        for sym in "W U B R G C X T S".split() + [str(n) for n in range(17)]:
            files["mana/%s.png" % sym] = png
        with zipfile.ZipFile(ZIP, "w", zipfile.ZIP_DEFLATED) as z:
            for name in sorted(files):
                info = zipfile.ZipInfo(name, STAMP)
                info.compress_type = zipfile.ZIP_DEFLATED
                z.writestr(info, files[name])
    print(hashlib.md5(open(ZIP, "rb").read()).hexdigest())


if __name__ == "__main__":
    main()
