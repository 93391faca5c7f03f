#!/bin/bash
# The test command: builds the program and the stand-ins, sets the stand-ins of stubs/ going
# (stubs/setup.sh: stub server, hosts, local CA, engine beside the exe, Xvfb when no display is
# set) and runs the tests (tests/edisc2.Tests, xunit on net48 under Mono). Run as root.
REPO="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
cd "$REPO" || exit 1
bash stubs/setup.sh packages || exit 1
dotnet build src/edisc2.csproj -nologo -v minimal || exit 1
. stubs/setup.sh setup || exit 1
dotnet test tests/edisc2.Tests/edisc2.Tests.csproj -nologo
