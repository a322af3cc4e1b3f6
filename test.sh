#!/usr/bin/env bash
# Builds the wrapper, the native stand-ins, the explorer and the tests, then runs every test under
# Mono and Xvfb against the stand-ins, in a fresh install dir.
set -e
top=$(cd "$(dirname "$0")" && pwd)
dotnet build "$top/tests/Tests.csproj" -nologo -v q
export G_API_DATA="$top/stubs/hardware.txt"
G_API_INSTALL_DIR=$(mktemp -d)
export G_API_INSTALL_DIR
export G_API_SERVER="$top/stubs/build/G_Api_Server"
"$G_API_SERVER" &
trap 'pkill -xf "$G_API_SERVER"; rm -rf "$G_API_INSTALL_DIR"' EXIT
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
xvfb-run -a mono "$runner" "$top/tests/bin/Debug/net48/Tests.dll" -noappdomain -parallel none
