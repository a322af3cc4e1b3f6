#!/usr/bin/env bash
# Starts HardwareExplorer under Mono against the stand-ins in stubs/: the G_Api_Server stand-in
# runs while the explorer is open, and the native G-API stand-in reads G_API_DATA and keeps its
# install dir (settings and device config file) in G_API_INSTALL_DIR.
set -e
top=$(cd "$(dirname "$0")" && pwd)
export G_API_DATA="${G_API_DATA:-$top/stubs/hardware.txt}"
export G_API_INSTALL_DIR="${G_API_INSTALL_DIR:-$HOME/.g_api}"
dotnet build "$top/HardwareExplorer/HardwareExplorer.csproj" -nologo -v q
# A first start scans the stand-in's Ethernet devices on loopback and its COM3; Tools > Preferences
# changes that.
settings="$G_API_INSTALL_DIR/bin/g_settings.xml"
if [ ! -f "$settings" ]; then
    mkdir -p "$G_API_INSTALL_DIR/bin"
    cat > "$settings" <<XML
<Settings><HardwareExplorer><Settings><Application><Ethernet><ScanMode>1</ScanMode><IPList>
<IPAddress value="127.0.0.10" checkState="1" /><IPAddress value="127.0.0.11" checkState="1" />
</IPList></Ethernet><Serial><ComPorts><ComPort portNumber="3" checkState="1" /></ComPorts></Serial>
</Application></Settings></HardwareExplorer></Settings>
XML
fi
export G_API_SERVER="$top/stubs/build/G_Api_Server"
"$G_API_SERVER" &
# Tools > Restart G-API Service may have replaced the server started here by another process.
trap 'pkill -xf "$G_API_SERVER" || true' EXIT
mono "$top/HardwareExplorer/bin/Debug/net48/HardwareExplorer.exe"
