#!/usr/bin/env python3
"""Stand-in for the publisher's servers that the program talks to.

One process answers for every host the code names (stubs/setup.sh points them at 127.0.0.1 in
/etc/hosts): HTTP on port 80 and HTTPS on port 443, TLS 1.0 and newer (some requests run after
the program limits TLS to 1.0), with a certificate signed by the local CA that setup.sh makes
and trusts.

  api.textbook-press.example       login (_auth, _fastlogin), user profile, subjects
  cdn.textbook-press.example       eBookFiles.json, eBookVersion(V2).json, edisc2/news.json,
                                   eBookPushUpdateList.json, the catalogue's files, the
                                   program update file
  cdn.ebook.example                eBookPushUpdateList.json
  cdn.textbooks.example            eBookUpdateList.json
  www.google-analytics.com         /collect (logged)
  firebase.textbook-press.example  POST /edisc2/messages.json (logged)
  checkip.dyndns.org               the caller's address in checkip's page format
  accounts.textbook-press.example, id.textbook-press.example: plain pages for the links

The data lives in stubs/server/data/ and is read at each request. The files that the
catalogue, the update list and downloads.json name are made on the fly: deterministic bytes of
the listed size, Range honoured (206 + Content-Range), HEAD supported, sent at a limited pace
(--rate bytes per second per connection) so that progress shows.

Python 3 standard library only. Usage:
  server.py --run DIR --cert CERT.pem --key KEY.pem [--bind 127.0.0.1]
            [--http-port 80] [--https-port 443] [--rate 1048576]
DIR receives requests.log (GA and Firebase requests, one JSON line each).
"""

import argparse
import hashlib
import itertools
import json
import os
import re
import ssl
import threading
import time
import warnings
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl, unquote, urlsplit

DATA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "data")

API_HOST = "api.textbook-press.example"
GA_HOST = "www.google-analytics.com"
FIREBASE_HOST = "firebase.textbook-press.example"
CHECKIP_HOST = "checkip.dyndns.org"
PAGE_HOSTS = ("accounts.textbook-press.example", "id.textbook-press.example")

# The JSON files of the cdn hosts: host -> url path -> data file.
CDN_JSON = {
    "cdn.textbook-press.example": {
        "/edisc2/eBookFiles.json": "eBookFiles.json",
        "/edisc2/eBookVersion.json": "eBookVersion.json",
        "/edisc2/eBookVersionV2.json": "eBookVersionV2.json",
        "/edisc2/edisc2/news.json": "news.json",
        "/edisc2/eBookPushUpdateList.json": "eBookPushUpdateList.json",
    },
    "cdn.ebook.example": {
        "/edisc2/eBookPushUpdateList.json": "eBookPushUpdateList.json",
    },
    "cdn.textbooks.example": {
        "/edisc2/eBookUpdateList.json": "eBookUpdateList.json",
    },
}

# Every field of the program's UserDetail, as an empty profile (texts empty, ids -1).
USER_DETAIL_FIELDS = {
    "emailConfirm": "", "phoneConfirm": "", "user": "", "username": "", "registeredemail": "",
    "petName": "", "sex": "", "sex_Name": "", "birthday": "", "id": "", "phoneExtension": "",
    "phone": "", "teacherNumber": "", "zip": "", "address1": "", "address2": "",
    "subjectSelectClass": "", "subject": "", "addrCityArea_id": -1, "address": "",
    "schoolSystem_id": -1, "schoolSystem_id_Name": "", "schoolSystem_Name": "", "city_id": -1,
    "city_id_Name": "", "cityArea_id": -1, "cityArea_id_Name": "", "school_id_Name": "",
    "school_Name": "", "school_Name_Others": "", "grade_Name": "", "isSetName": "",
    "profileCompleted": "", "lastname": "", "firstname": "", "accountKind": "", "grade": "",
}

# A 1x1 transparent GIF, what GA's collect answers.
GIF = (b"GIF89a\x01\x00\x01\x00\x80\x00\x00\x00\x00\x00\xff\xff\xff!\xf9\x04\x01\x00\x00\x00"
       b"\x00,\x00\x00\x00\x00\x01\x00\x01\x00\x00\x02\x02D\x01\x00;")

BLOCK = 4096
CHUNK = 64 * 1024

_print_lock = threading.Lock()
_log_lock = threading.Lock()
_firebase = {}
_firebase_ids = itertools.count(1)
OPTIONS = None


def say(text):
    with _print_lock:
        print("%s %s" % (time.strftime("%H:%M:%S"), text), flush=True)


def record(kind, **fields):
    """Appends one JSON line to requests.log in the run folder."""
    entry = {"time": time.strftime("%Y-%m-%d %H:%M:%S"), "kind": kind}
    entry.update(fields)
    with _log_lock:
        with open(os.path.join(OPTIONS.run, "requests.log"), "a", encoding="utf-8") as f:
            f.write(json.dumps(entry, ensure_ascii=False) + "\n")


def load(name):
    with open(os.path.join(DATA, name), "rb") as f:
        raw = f.read()
    return raw, json.loads(raw.decode("utf-8"))


def envelope(status="succeed", error="", **fields):
    reply = {"data_ver": "1", "api_ver": "1", "data_status": status, "error": error}
    reply.update(fields)
    return reply


def accounts():
    return load("accounts.json")[1]["accounts"]


def account_by_token(token):
    for acc in accounts():
        if acc["token"] == token:
            return acc
    return None


def auth_reply(acc):
    """WoAuth: the token and kind of a signed-in account."""
    return envelope(memberkind=acc["memberkind"], authKind=acc["authKind"], token=acc["token"],
                    emailConfirm=acc["emailConfirm"], phoneConfirm=acc["phoneConfirm"])


def auth_error(status, error):
    return envelope(status, error, memberkind="", authKind="", token="", emailConfirm="",
                    phoneConfirm="")


def profile_of(acc):
    """UserDetail of an account: the empty profile, then the account's own fields."""
    detail = dict(USER_DETAIL_FIELDS)
    detail.update(acc.get("profile", {}))
    detail.update({
        "user": acc["username"],
        "username": acc["username"],
        "registeredemail": acc["email"],
        "petName": acc["authKind"],
        "accountKind": acc["memberkind"],
        "emailConfirm": acc["emailConfirm"],
        "phoneConfirm": acc["phoneConfirm"],
    })
    return detail


def downloads():
    """(host, path) -> (size, seed) of every file to generate: the catalogue's urls and
    downloads.json (the other files the lists name, e.g. the program update)."""
    table = {}

    def add(url, size):
        parts = urlsplit(url)
        table[(parts.hostname, unquote(parts.path))] = (int(size), unquote(parts.path))

    for f in load("eBookFiles.json")[1]["files"]:
        if not f["Path"].endswith("/"):
            for url in f.get("urls") or []:
                add(url, f["FileSize"])
    for url, size in load("downloads.json")[1]["files"].items():
        add(url, size)
    return table


def content(seed, start, end):
    """Bytes start..end (inclusive) of the generated file named by seed, in chunks."""
    pos = start
    while pos <= end:
        stop = min(end + 1, pos + CHUNK)
        out = bytearray()
        k = pos // BLOCK
        while k * BLOCK < stop:
            block = hashlib.sha256(("%s:%d" % (seed, k)).encode("utf-8")).digest() * (BLOCK // 32)
            lo = max(pos, k * BLOCK) - k * BLOCK
            hi = min(stop, (k + 1) * BLOCK) - k * BLOCK
            out += block[lo:hi]
            k += 1
        yield bytes(out)
        pos = stop


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"
    server_version = "stub-server/1.0"
    timeout = 120

    def log_message(self, fmt, *args):
        pass

    def do_GET(self):
        self.dispatch()

    do_POST = do_GET
    do_HEAD = do_GET
    do_PUT = do_GET

    # ---- plumbing ----
    def read_body(self):
        if self.headers.get("Transfer-Encoding", "").lower() == "chunked":
            body = b""
            while True:
                size = int(self.rfile.readline().split(b";")[0].strip() or b"0", 16)
                if size == 0:
                    while self.rfile.readline() not in (b"\r\n", b"\n", b""):
                        pass
                    return body
                body += self.rfile.read(size)
                self.rfile.readline()
        length = int(self.headers.get("Content-Length") or 0)
        return self.rfile.read(length) if length > 0 else b""

    def send(self, status, body, ctype, extra=None, note=""):
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        for key, value in (extra or {}).items():
            self.send_header(key, value)
        self.end_headers()
        if self.command != "HEAD":
            self.wfile.write(body)
        self.note(status, len(body), note)

    def send_json(self, obj, status=200, note=""):
        body = json.dumps(obj, ensure_ascii=False).encode("utf-8")
        self.send(status, body, "application/json; charset=utf-8", note=note)

    def send_text(self, status, text, ctype="text/plain; charset=utf-8"):
        self.send(status, text.encode("utf-8"), ctype)

    def tell(self, text):
        say("%-12s %s %s %s %s" % (self.scheme, self.host, self.command, self.shown_path, text))

    def note(self, status, length, note=""):
        self.tell("-> %d %d%s" % (status, length, (" " + note) if note else ""))

    def dispatch(self):
        # https requests show their TLS version, e.g. "https/TLSv1" after the program limits TLS.
        self.scheme = self.server.scheme
        if isinstance(self.request, ssl.SSLSocket):
            self.scheme = "https/%s" % self.request.version()
        self.host = (self.headers.get("Host") or "").split(":")[0].lower()
        parts = urlsplit(self.path)
        self.url_path = parts.path
        self.query = parts.query
        self.shown_path = self.path
        try:
            self.body = self.read_body()
            if self.host == API_HOST:
                self.api()
            elif self.host in CDN_JSON:
                self.cdn()
            elif self.host == GA_HOST:
                self.ga()
            elif self.host == FIREBASE_HOST:
                self.firebase()
            elif self.host == CHECKIP_HOST:
                self.send_text(200, "<html><head><title>Current IP Check</title></head><body>"
                                    "Current IP Address: %s</body></html>" % self.client_address[0],
                               "text/html")
            elif self.host in PAGE_HOSTS:
                self.send_text(200, "<html><head><title>%s</title></head><body>Stand-in page of "
                                    "%s%s</body></html>" % (self.host, self.host, self.url_path),
                               "text/html; charset=utf-8")
            else:
                self.send_text(404, "unknown host %s\n" % self.host)
        except (BrokenPipeError, ConnectionResetError, ssl.SSLError, TimeoutError) as e:
            self.tell("aborted: %s" % e)
            self.close_connection = True
        except Exception as e:  # a fault in the data files: answer 500 and tell
            self.tell("failed: %r" % e)
            try:
                self.send_text(500, "stub server error: %r\n" % e)
            except OSError:
                self.close_connection = True

    # ---- api host ----
    def api(self):
        segs = [unquote(s) for s in self.url_path.split("/")[1:]]
        if len(segs) == 4 and segs[1] == "_fastlogin":
            # /{userid}/_fastlogin/wo/{fb|google}
            user_id, kind = segs[0], segs[3].lower()
            found = None
            if segs[2] == "wo" and kind in ("fb", "google"):
                found = next((a for a in accounts() if a.get(kind) == user_id), None)
            if found is None:
                self.send_json(auth_error("unregistered", "此帳號尚未註冊"),
                               note="fastlogin %s %s: unregistered" % (kind, user_id))
            else:
                self.send_json(auth_reply(found),
                               note="fastlogin %s -> %s" % (kind, found["username"]))
        elif len(segs) == 4 and segs[2] == "_auth":
            # /{uid}/{pwd}/_auth/wo
            uid, pwd = segs[0], segs[1]
            self.shown_path = "/%s/***/_auth/%s" % (segs[0], segs[3])
            found = next((a for a in accounts() if a["username"].lower() == uid.lower()), None)
            if segs[3] != "wo":
                self.send_json(auth_error("failed", "unknown api %s" % segs[3]))
            elif found is None:
                self.send_json(auth_error("failed", "帳號不存在"), note="no such account")
            elif found["password"] != pwd:
                self.send_json(auth_error("failed", "密碼錯誤"), note="wrong password")
            else:
                self.send_json(auth_reply(found), note="login ok")
        elif len(segs) == 3 and segs[1] == "_getUserProfile":
            # /{token}/_getUserProfile/wo
            acc = account_by_token(segs[0])
            if acc is None or segs[2] != "wo":
                self.send_json(envelope("failed", "token 無效", data=None), note="unknown token")
            else:
                self.send_json(envelope(data=profile_of(acc)), note=acc["username"])
        elif (len(segs) == 8 and segs[1:5] == ["0", "NewWorldOne", "NewsCategory", "_query"]
              and segs[5].startswith("newsTopicID:") and segs[6] == "_size"):
            # /{token}/0/NewWorldOne/NewsCategory/_query/newsTopicID:{topic}/_size/{n}
            topic = segs[5].split(":", 1)[1]
            size = int(segs[7]) if segs[7].isdigit() else 0
            subjects = load("subjects.json")[1]["topics"]
            if account_by_token(segs[0]) is None:
                self.send_json(envelope("failed", "token 無效", data=[]), note="unknown token")
            elif topic not in subjects:
                self.send_json(envelope("failed", "unknown topic %s" % topic, data=[]))
            else:
                self.send_json(envelope(data=subjects[topic][:size]), note="topic %s" % topic)
        else:
            self.send_json(envelope("failed", "unknown api path", data=None), 404)

    # ---- cdn hosts ----
    def cdn(self):
        name = CDN_JSON[self.host].get(self.url_path)
        if name is not None:
            raw = load(name)[0]
            self.send(200, raw, "application/json; charset=utf-8")
            return
        entry = downloads().get((self.host, self.url_path))
        if entry is None:
            self.send_text(404, "NoSuchKey %s\n" % self.url_path, "application/xml")
            return
        self.send_file(*entry)

    def send_file(self, size, seed):
        start, end, status = 0, size - 1, 200
        rng = (self.headers.get("Range") or "").strip()
        m = re.fullmatch(r"bytes=(\d*)-(\d*)", rng)
        if m and (m.group(1) or m.group(2)):
            if m.group(1):
                start = int(m.group(1))
                end = min(int(m.group(2)), size - 1) if m.group(2) else size - 1
            else:
                start, end = max(0, size - int(m.group(2))), size - 1
            if start >= size or start > end:
                self.send(416, b"", "application/octet-stream",
                          {"Content-Range": "bytes */%d" % size})
                return
            status = 206
        self.send_response(status)
        self.send_header("Content-Type", "application/octet-stream")
        self.send_header("Content-Length", str(end - start + 1))
        self.send_header("Accept-Ranges", "bytes")
        self.send_header("ETag", '"%s"' % hashlib.md5(("%s:%d" % (seed, size)).encode()).hexdigest())
        self.send_header("Last-Modified", "Mon, 01 Sep 2025 00:00:00 GMT")
        if status == 206:
            self.send_header("Content-Range", "bytes %d-%d/%d" % (start, end, size))
        self.end_headers()
        if self.command == "HEAD":
            self.note(status, end - start + 1, "HEAD")
            return
        self.tell("sending bytes %d-%d/%d (%d)" % (start, end, size, status))
        sent = 0
        began = time.time()
        try:
            for chunk in content(seed, start, end):
                self.wfile.write(chunk)
                sent += len(chunk)
                if OPTIONS.rate > 0:
                    delay = began + sent / OPTIONS.rate - time.time()
                    if delay > 0:
                        time.sleep(delay)
        except OSError as e:
            self.tell("stopped after %d bytes (%s)" % (sent, e))
            self.close_connection = True
            return
        self.note(status, sent, "in %.1fs" % (time.time() - began))

    # ---- GA and Firebase ----
    def ga(self):
        if self.url_path != "/collect":
            self.send_text(404, "not found\n")
            return
        params = dict(parse_qsl(self.query, keep_blank_values=True))
        record("ga", host=self.host, method=self.command, path=self.url_path, params=params)
        self.send(200, GIF, "image/gif", note="dp=%s" % params.get("dp", ""))

    def firebase(self):
        if self.url_path != "/edisc2/messages.json":
            self.send_json({"error": "Permission denied"}, 401)
            return
        if self.command == "GET":
            self.send_json(_firebase)
            return
        try:
            message = json.loads(self.body.decode("utf-8"))
        except ValueError:
            self.send_json({"error": "Invalid data; couldn't parse JSON object, array, or value."},
                           400)
            return
        name = "-N%012d%06d" % (int(time.time() * 1000), next(_firebase_ids))
        _firebase[name] = message
        record("firebase", host=self.host, method=self.command, path=self.url_path, name=name,
               body=message)
        self.send_json({"name": name}, note="message %s" % name)


class PlainServer(ThreadingHTTPServer):
    daemon_threads = True
    scheme = "http"


class TLSServer(ThreadingHTTPServer):
    """HTTPS: the handshake runs in the request's own thread, so a stalled client holds no one
    else up."""
    daemon_threads = True
    scheme = "https"

    def __init__(self, address, handler, context):
        self.context = context
        super().__init__(address, handler)

    def finish_request(self, request, client_address):
        request.settimeout(30)
        try:
            tls = self.context.wrap_socket(request, server_side=True)
        except (ssl.SSLError, OSError) as e:
            say("https handshake from %s failed: %s" % (client_address[0], e))
            return
        try:
            self.RequestHandlerClass(tls, client_address, self)
        finally:
            try:
                tls.close()
            except OSError:
                pass


def main():
    global OPTIONS
    parser = argparse.ArgumentParser(description="stand-in for the publisher's servers")
    parser.add_argument("--run", required=True, help="folder for requests.log")
    parser.add_argument("--cert", required=True, help="server certificate (PEM, with chain)")
    parser.add_argument("--key", required=True, help="server key (PEM)")
    parser.add_argument("--bind", default="127.0.0.1")
    parser.add_argument("--http-port", type=int, default=80)
    parser.add_argument("--https-port", type=int, default=443)
    parser.add_argument("--rate", type=int, default=1024 * 1024,
                        help="bytes per second per file transfer (0: no limit)")
    OPTIONS = parser.parse_args()
    os.makedirs(OPTIONS.run, exist_ok=True)

    # Fail early on a broken data file.
    for name in ("accounts.json", "subjects.json", "eBookFiles.json", "eBookVersion.json",
                 "eBookVersionV2.json", "news.json", "eBookUpdateList.json",
                 "eBookPushUpdateList.json", "downloads.json"):
        load(name)
    files = downloads()

    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    with warnings.catch_warnings():
        warnings.simplefilter("ignore", DeprecationWarning)
        context.minimum_version = ssl.TLSVersion.TLSv1
    context.set_ciphers("DEFAULT:@SECLEVEL=0")
    context.load_cert_chain(OPTIONS.cert, OPTIONS.key)

    servers = [PlainServer((OPTIONS.bind, OPTIONS.http_port), Handler),
               TLSServer((OPTIONS.bind, OPTIONS.https_port), Handler, context)]
    for srv in servers:
        threading.Thread(target=srv.serve_forever, daemon=True).start()
    say("stub server on %s: http %d, https %d (TLS 1.0+); %d accounts, %d generated files, "
        "rate %d B/s" % (OPTIONS.bind, OPTIONS.http_port, OPTIONS.https_port, len(accounts()),
                         len(files), OPTIONS.rate))
    try:
        while True:
            time.sleep(3600)
    except KeyboardInterrupt:
        pass
    finally:
        for srv in servers:
            srv.shutdown()
            srv.server_close()


if __name__ == "__main__":
    main()
