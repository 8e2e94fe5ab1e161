#!/usr/bin/env bash
# Installs what the build, the tests and the stand-in site need, from Debian's packages. Safe to run again.
set -euo pipefail
packages="mono-devel libgdiplus mariadb-server mono-fastcgi-server4 nginx ca-certificates-mono"
missing=""
for p in $packages; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    sudo=""; [ "$(id -u)" = 0 ] || sudo="sudo"
    $sudo apt-get update -qq
    DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -qq --no-install-recommends $missing
fi
command -v dotnet >/dev/null || { echo "setup: the .NET SDK (dotnet) is needed for the build" >&2; exit 1; }
