#!/bin/bash
# The start command: builds the program when bin/edisc2.exe is missing or older than its
# sources, sets the stand-ins of stubs/ going (stubs/setup.sh: stub server, hosts, local CA,
# engine beside the exe, Xvfb when no display is set), then runs the program under Mono from
# its own folder with the arguments given, e.g.
#   ./start.sh
#   ./start.sh /dl "edisc://fileid=2111&token=...&username=..."
#   ./start.sh /token <user> <role> <token>
# Run as root. `bash stubs/setup.sh stop` ends the stub server and Xvfb afterwards.
REPO="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
EXE="$REPO/bin/edisc2.exe"

bash "$REPO/stubs/setup.sh" packages || exit 1

if [ ! -f "$EXE" ] || [ -n "$(find "$REPO/src" "$REPO/stubs" \
        \( -path '*/obj' -o -path '*/bin' \) -prune -o -type f \
        \( -name '*.cs' -o -name '*.csproj' -o -name '*.resx' -o -name '*.png' -o -name '*.ico' \
           -o -name '*.gif' -o -name '*.jpg' -o -name '*.bmp' -o -name '*.settings' \
           -o -name '*.c' -o -name '*.h' -o -name 'Makefile' \) \
        -newer "$EXE" -print -quit 2>/dev/null)" ]; then
    echo "[start] building src/edisc2.csproj" >&2
    dotnet build "$REPO/src/edisc2.csproj" -nologo -v minimal || exit 1
    # An up-to-date build leaves the exe as it was: mark it as checked.
    touch "$EXE"
fi

. "$REPO/stubs/setup.sh" setup || exit 1

cd "$REPO/bin" || exit 1
exec mono "$EXE" "$@"
