# stubs/setup.sh: sets the stand-ins of stubs/ going for a run of the program on this machine.
# Sourced (bash) by start.sh and by the tests, as root; each step is done once and skipped when
# already in place:
#   - the packages the run needs (mono, libgdiplus, Xvfb, aria2, openssl, python3), when missing
#   - the run folder $STUB_RUN (<repo>/.run, git-ignored): local CA, server certificate, logs
#   - the CA trusted by the system (update-ca-certificates) and by Mono (cert-sync)
#   - /etc/hosts: every host of the publisher that the code names -> 127.0.0.1
#   - the stub server (stubs/server/server.py) on 127.0.0.1, HTTP 80 and HTTPS 443
#   - bin/telledor.mdb (Debian's aria2c, the engine) and bin/telledor.txt (the CA, dl.data's
#     ca-certificate, so aria2 trusts the https urls)
#   - Xvfb on :99 when DISPLAY is unset, with trayer (a system tray, bottom right) on it
#   - exports DISPLAY, MONO_IOMAP=all, FONTCONFIG_FILE (stubs/fonts.conf), LANG (C.UTF-8 when
#     unset), STUB_RUN, and PATH with stubs/programs/bin (the xdg-open and taskkill stand-ins) first
# `bash stubs/setup.sh packages` only installs the missing packages (start.sh, before building).
# `bash stubs/setup.sh stop` ends the server, Xvfb and trayer that it started; after sourcing,
# stub_install_book / stub_remove_book add or take away an installed book (book updates).

STUB_REPO="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
STUB_RUN="$STUB_REPO/.run"
STUB_HOSTS="api.textbook-press.example cdn.textbook-press.example cdn.textbooks.example
cdn.ebook.example accounts.textbook-press.example id.textbook-press.example
firebase.textbook-press.example www.google-analytics.com checkip.dyndns.org"
STUB_CA_NAME="stub-local-ca-$(printf '%s' "$STUB_REPO" | sha1sum | cut -c1-8)"

stub_say() {
    echo "[stubs] $*" >&2
}

# Installs the Debian packages whose programs are missing.
stub_packages() {
    local need="" pair
    for pair in mono:mono-devel mcs:mono-devel cert-sync:mono-devel Xvfb:xvfb trayer:trayer \
                aria2c:aria2 openssl:openssl update-ca-certificates:ca-certificates python3:python3; do
        command -v "${pair%%:*}" >/dev/null 2>&1 || need="$need ${pair#*:}"
    done
    [ -e /usr/lib/libgdiplus.so ] || [ -e /usr/lib/libgdiplus.so.0 ] || \
        ls /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || need="$need libgdiplus"
    # Fonts: Nimbus Sans measures as the forms were laid out on Windows (6x12 at 8.25pt), and a
    # font with Chinese glyphs.
    [ -e /usr/share/fonts/opentype/urw-base35/NimbusSans-Regular.otf ] || need="$need fonts-urw-base35"
    [ -e /usr/share/fonts/truetype/droid/DroidSansFallbackFull.ttf ] || need="$need fonts-droid-fallback"
    [ -z "$need" ] && return 0
    need="$(echo $need | tr ' ' '\n' | sort -u | tr '\n' ' ')"
    stub_say "installing:$need"
    if [ "$(id -u)" != 0 ] || ! command -v apt-get >/dev/null 2>&1; then
        stub_say "cannot install packages here (needs root and apt-get)"
        return 1
    fi
    DEBIAN_FRONTEND=noninteractive apt-get update -qq >/dev/null &&
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
}

# The local CA (made once) and the server certificate for every host (remade when the host
# list changes).
stub_certs() {
    local dir="$STUB_RUN/ca" san="" h
    mkdir -p "$dir" || return 1
    if [ ! -s "$dir/ca.pem" ] || [ ! -s "$dir/ca.key" ]; then
        stub_say "making the local CA"
        openssl req -x509 -newkey rsa:2048 -nodes -sha256 -days 3650 \
            -keyout "$dir/ca.key" -out "$dir/ca.pem" -subj "/CN=Stub Local CA $STUB_CA_NAME" \
            -addext "basicConstraints=critical,CA:TRUE" \
            -addext "keyUsage=critical,keyCertSign,cRLSign" 2>/dev/null || return 1
        rm -f "$dir/server.pem"
    fi
    for h in $STUB_HOSTS; do san="${san:+$san,}DNS:$h"; done
    san="$san,DNS:localhost,IP:127.0.0.1"
    if [ ! -s "$dir/server.pem" ] || [ "$(cat "$dir/server.san" 2>/dev/null)" != "$san" ]; then
        stub_say "making the server certificate"
        printf '%s\n' "basicConstraints=CA:FALSE" \
            "keyUsage=critical,digitalSignature,keyEncipherment" \
            "extendedKeyUsage=serverAuth" "subjectAltName=$san" > "$dir/server.ext"
        openssl req -newkey rsa:2048 -nodes -sha256 -keyout "$dir/server.key" \
            -out "$dir/server.csr" -subj "/CN=api.textbook-press.example" 2>/dev/null &&
        openssl x509 -req -in "$dir/server.csr" -CA "$dir/ca.pem" -CAkey "$dir/ca.key" \
            -CAcreateserial -days 825 -sha256 -extfile "$dir/server.ext" \
            -out "$dir/server.pem" 2>/dev/null || return 1
        printf '%s' "$san" > "$dir/server.san"
    fi
}

# Trusts the CA system-wide and in Mono's store.
stub_trust() {
    local dest="/usr/local/share/ca-certificates/$STUB_CA_NAME.crt"
    if cmp -s "$STUB_RUN/ca/ca.pem" "$dest" && [ -f "$STUB_RUN/ca/mono-synced" ]; then
        return 0
    fi
    stub_say "trusting the local CA (system and Mono)"
    mkdir -p /usr/local/share/ca-certificates &&
        cp "$STUB_RUN/ca/ca.pem" "$dest" &&
        update-ca-certificates >/dev/null 2>&1 &&
        cert-sync --quiet /etc/ssl/certs/ca-certificates.crt >/dev/null 2>&1 &&
        touch "$STUB_RUN/ca/mono-synced"
}

# Points every host at this machine, once.
stub_hosts() {
    local h
    for h in $STUB_HOSTS; do
        if ! grep -Eq "^[[:space:]]*127\.0\.0\.1[[:space:]]([^#]*[[:space:]])?$h([[:space:]]|#|$)" /etc/hosts; then
            echo "127.0.0.1 $h # stubs/setup.sh" >> /etc/hosts || return 1
        fi
    done
}

# True when the stub server answers over HTTPS with a certificate of this CA.
stub_server_up() {
    python3 - "$STUB_RUN/ca/ca.pem" <<'EOF' 2>/dev/null
import ssl, sys, urllib.request
ctx = ssl.create_default_context(cafile=sys.argv[1])
url = "https://cdn.textbook-press.example/edisc2/eBookFiles.json"
opener = urllib.request.build_opener(urllib.request.ProxyHandler({}), urllib.request.HTTPSHandler(context=ctx))
sys.exit(0 if opener.open(url, timeout=3).status == 200 else 1)
EOF
}

stub_server() {
    local i
    stub_server_up && return 0
    if python3 -c 'import socket,sys; s=socket.socket(); sys.exit(s.connect_ex(("127.0.0.1", 443)) != 0)'; then
        stub_say "port 443 is held by something that is not this repository's stub server"
        return 1
    fi
    stub_say "starting the stub server (log: $STUB_RUN/server.log)"
    setsid python3 -u "$STUB_REPO/stubs/server/server.py" --run "$STUB_RUN" \
        --cert "$STUB_RUN/ca/server.pem" --key "$STUB_RUN/ca/server.key" \
        >> "$STUB_RUN/server.log" 2>&1 < /dev/null &
    echo $! > "$STUB_RUN/server.pid"
    for i in $(seq 1 50); do
        stub_server_up && return 0
        kill -0 "$(cat "$STUB_RUN/server.pid")" 2>/dev/null || break
        sleep 0.2
    done
    stub_say "the stub server did not come up:"
    tail -n 20 "$STUB_RUN/server.log" >&2
    return 1
}

# The engine and its CA file beside the exe.
stub_engine() {
    local bin="$STUB_REPO/bin" aria
    aria="$(command -v aria2c)" || { stub_say "aria2c is missing"; return 1; }
    mkdir -p "$bin" || return 1
    cmp -s "$aria" "$bin/telledor.mdb" || cp "$aria" "$bin/telledor.mdb" || return 1
    chmod +x "$bin/telledor.mdb"
    cmp -s "$STUB_RUN/ca/ca.pem" "$bin/telledor.txt" || cp "$STUB_RUN/ca/ca.pem" "$bin/telledor.txt"
}

stub_display() {
    local i pid
    [ -n "${DISPLAY:-}" ] && return 0
    pid="$(cat /tmp/.X99-lock 2>/dev/null | tr -d ' ')"
    if [ -n "$pid" ] && kill -0 "$pid" 2>/dev/null; then
        export DISPLAY=:99
        return 0
    fi
    rm -f /tmp/.X99-lock /tmp/.X11-unix/X99
    stub_say "starting Xvfb on :99"
    setsid Xvfb :99 -screen 0 1280x1024x24 -nolisten tcp >> "$STUB_RUN/xvfb.log" 2>&1 < /dev/null &
    echo $! > "$STUB_RUN/xvfb.pid"
    for i in $(seq 1 50); do
        if [ -S /tmp/.X11-unix/X99 ]; then
            export DISPLAY=:99
            # The system tray that the program's NotifyIcon shows in.
            setsid trayer --edge bottom --align right --widthtype request --height 24 \
                >> "$STUB_RUN/trayer.log" 2>&1 < /dev/null &
            echo $! > "$STUB_RUN/trayer.pid"
            return 0
        fi
        sleep 0.1
    done
    stub_say "Xvfb did not start (see $STUB_RUN/xvfb.log)"
    return 1
}

stub_setup() {
    mkdir -p "$STUB_RUN" || return 1
    stub_packages || return 1
    stub_certs || { stub_say "making the certificates failed"; return 1; }
    stub_trust || { stub_say "trusting the CA failed"; return 1; }
    stub_hosts || { stub_say "writing /etc/hosts failed"; return 1; }
    stub_server || return 1
    stub_engine || return 1
    stub_display || return 1
    export STUB_RUN
    export MONO_IOMAP=all
    export FONTCONFIG_FILE="$STUB_REPO/stubs/fonts.conf"
    [ -n "${LANG:-}" ] || export LANG=C.UTF-8
    case ":$PATH:" in
        *":$STUB_REPO/stubs/programs/bin:"*) ;;
        *) export PATH="$STUB_REPO/stubs/programs/bin:$PATH" ;;
    esac
}

# An installed book for the book updates (not done by stub_setup): the book folder that
# eBookUpdateList.json and eBookPushUpdateList.json name, under the root folder that the code
# scans at each drive root (under Mono the only drive is "/"), with a "ver" record older than the
# list's date. stub_remove_book takes it away again.
stub_book_dir() {
    local root book
    root="$(sed -n 's/.*RootFolderName = "\([^"]*\)".*/\1/p' "$STUB_REPO/src/TelleDor/eBookUpdateThread.cs")"
    book="$(python3 -c 'import json,sys; print(json.load(open(sys.argv[1]))["products"][0]["name"])' \
        "$STUB_REPO/stubs/server/data/eBookUpdateList.json")"
    [ -n "$root" ] && [ -n "$book" ] && echo "/$root/$book"
}

stub_install_book() {
    local dir
    dir="$(stub_book_dir)" || return 1
    mkdir -p "$dir" &&
        printf '{"name":"%s","date":"20240801000000","path":"%s"}' "$(basename "$dir")" "$dir" > "$dir/ver" &&
        stub_say "installed book: $dir"
}

stub_remove_book() {
    local dir
    dir="$(stub_book_dir)" || return 1
    rm -rf "$dir" && rmdir "$(dirname "$dir")" 2>/dev/null
    return 0
}

# Ends the server, trayer and Xvfb that stub_setup started (by their recorded ids).
stub_stop() {
    local name pid
    for name in server trayer xvfb; do
        pid="$(cat "$STUB_RUN/$name.pid" 2>/dev/null)"
        if [ -n "$pid" ] && kill -0 "$pid" 2>/dev/null; then
            kill "$pid" && stub_say "stopped $name ($pid)"
        fi
        rm -f "$STUB_RUN/$name.pid"
    done
}

if [ "${1:-}" = "stop" ]; then
    stub_stop
elif [ "${1:-}" = "packages" ]; then
    stub_packages
elif [ "${BASH_SOURCE[0]}" != "$0" ]; then
    stub_setup
else
    stub_setup && stub_say "ready (DISPLAY=${DISPLAY:-})"
fi
