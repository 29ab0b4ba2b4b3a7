# Stands in for the product's upload server, which cannot be had here.
# python3 stubs/upload_server.py [port] [folder]: serves 127.0.0.1 (default 8765, ./uploads) until killed.
import os, secrets, sys, urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

PATH = "/listviewer/scripts/"
tokens = set()


def parse_parts(body, boundary):
    segments = body.split(b"--" + boundary)
    if len(segments) < 3 or segments[0] != b"" or not segments[-1].startswith(b"--"):
        raise ValueError("malformed body")
    parts = {}
    for seg in segments[1:-1]:
        if not seg.startswith(b"\r\n") or not seg.endswith(b"\r\n") or b"\r\n\r\n" not in seg:
            raise ValueError("malformed part")
        head, data = seg[2:-2].split(b"\r\n\r\n", 1)
        name = head.decode("latin-1").split('name="', 1)[1].split('"', 1)[0]
        parts[name] = data
    return parts


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"  # answers Expect: 100-continue

    def answer(self, code, text):
        data = text.encode()
        self.send_response(code)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        path = self.path.split("?", 1)[0]
        if path == PATH + "authenticate.php":
            form = urllib.parse.parse_qs(body.decode("utf-8", "replace"))
            if not form.get("uiface", [""])[0] or not form.get("cred", [""])[0]:
                return self.answer(403, "Sign-in refused")
            token = "CSRFToken=" + secrets.token_hex(16)
            tokens.add(token)
            return self.answer(200, token + "\n")
        if path != PATH + "datasvc.php":
            return self.answer(404, "Not found")
        if self.headers.get("X-CSRFToken") not in tokens:
            return self.answer(403, "Bad or missing token")
        try:
            boundary = self.headers.get("Content-Type", "").split("boundary=", 1)[1].strip().encode()
            data = parse_parts(body, boundary)["file"]
            name = os.path.basename(urllib.parse.unquote(self.headers.get("Content-Disposition", "")))
            if name in ("", ".", ".."):
                raise ValueError("no file name")
            with open(os.path.join(folder, name), "wb") as f:
                f.write(data)
        except (IndexError, KeyError, ValueError, OSError):
            return self.answer(400, "Malformed upload")
        self.answer(200, "Stored %s (%d bytes)" % (name, len(data)))


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
    folder = sys.argv[2] if len(sys.argv) > 2 else "uploads"
    os.makedirs(folder, exist_ok=True)
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
