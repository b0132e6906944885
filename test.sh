#!/usr/bin/env bash
# Builds the whole solution and runs the tests (xunit's console runner under Mono, in a virtual X display).
set -eo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build DraraLix.sln -nologo -v q
out=tests/DraraLix.Tests/bin/Debug/net48
xvfb-run -a mono "$out/runner/xunit.console.exe" "$out/DraraLix.Tests.dll" "$@"
