#!/usr/bin/env python3
"""Stand-in for the price index server, which can't be had here: serves the files under data/
(one folder per price source, each with its index.json) over HTTP on 127.0.0.1.

Usage: serve.py [PORT]   (0 or nothing: any free port). Prints "port N" once it listens."""
import functools, http.server, os, sys

DATA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "data")


class Quiet(http.server.SimpleHTTPRequestHandler):
    def log_message(self, *args):
        pass


def main():
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 0
    server = http.server.ThreadingHTTPServer(("127.0.0.1", port), functools.partial(Quiet, directory=DATA))
    print("port %d" % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
