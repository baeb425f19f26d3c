#!/usr/bin/env python3
"""Stand-in for the client's service host: answers each user renewal
(GET /UserRenewal?user=<name>) with OK and prints which user renewed, and when.
Usage: python3 stubs/renewal_host.py [port]   (127.0.0.1, port 8081 by default)"""
import sys, time
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlparse, parse_qs


class Renewal(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        if url.path != "/UserRenewal":
            self.send_error(404)
            return
        user = parse_qs(url.query).get("user", [""])[0]
        print(time.strftime("%Y-%m-%d %H:%M:%S"), "renewed:", user, flush=True)
        self.send_response(200)
        self.send_header("Content-Length", "2")
        self.end_headers()
        self.wfile.write(b"OK")

    def log_message(self, *args):
        pass


HTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8081), Renewal).serve_forever()
