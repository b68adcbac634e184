#!/usr/bin/env python3
"""Stand-in for the licence server (the Nortaro REST API) that Nortaro.Client calls.

The real server can't be had, so this one refuses every request: any method, any path gets
403 with a problem-details body. It listens on 127.0.0.1, on the port given as the first
argument (default 5080); the client reaches it through its base URL setting,
http://127.0.0.1:PORT/.
"""
import json
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer


class Refuse(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def refuse(self):
        self.rfile.read(int(self.headers.get("Content-Length") or 0))
        body = json.dumps({"title": "Forbidden", "status": 403,
                           "detail": "The licence server stand-in refuses every request."}).encode()
        self.send_response(403)
        self.send_header("Content-Type", "application/problem+json")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    do_GET = do_POST = do_PUT = do_PATCH = do_DELETE = refuse


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 5080
    print(f"licence server stand-in refusing on http://127.0.0.1:{port}/", flush=True)
    ThreadingHTTPServer(("127.0.0.1", port), Refuse).serve_forever()
