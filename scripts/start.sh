#!/usr/bin/env bash
# Starts the stand-in DNN site with the module: MariaDB with the module's SQL and the host's seed, the build,
# the assembled site under fastcgi-mono-server4 and nginx on 127.0.0.1. Ctrl-C (or SIGTERM) stops all of it.
set -uo pipefail
source "$(dirname "$0")/services.sh"
trap wgr_stop EXIT
trap 'exit 0' INT TERM
cd "$WGR_ROOT"
dotnet build WoWGuildRoster.sln -nologo -v q || exit 1
wgr_start_db || exit 1
wgr_assemble_site
wgr_start_site
echo "Site: ${WGR_URL}Default.aspx  (logs in $WGR_RUN)"
echo "Act as a seeded user: ${WGR_URL}Default.aspx?actas=1 (admin), 2 (officer), 3 (member), 0 (anonymous)"
wait
