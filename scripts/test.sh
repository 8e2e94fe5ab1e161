#!/usr/bin/env bash
# Builds everything, starts the private database and the stand-in site, runs the tests, stops what it started.
# Ends with the line "N passed, N failed".
set -uo pipefail
source "$(dirname "$0")/services.sh"
trap wgr_stop EXIT
cd "$WGR_ROOT"
dotnet build WoWGuildRoster.sln -nologo -v q || exit 1
wgr_start_db || exit 1
wgr_assemble_site
wgr_start_site
# The tests' settings, beside the test assembly: the database's, and the site's URL
sed "s#</appSettings>#  <add key=\"WGR_SiteUrl\" value=\"$WGR_URL\" />\n</appSettings>#" "$WGR_RUN/wgr.db.config" \
    > tests/bin/Debug/net48/wgr.db.config
dotnet test WoWGuildRoster.sln --no-build -nologo 2>&1 | tee "$WGR_RUN/test.log"
status=${PIPESTATUS[0]}
summary=$(grep -E "Failed: +[0-9]+, Passed: +[0-9]+" "$WGR_RUN/test.log" | tail -1)
passed=$(sed -E 's/.*Passed: +([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: +([0-9]+).*/\1/' <<<"$summary")
echo "${passed:-0} passed, ${failed:-0} failed"
[ -n "$summary" ] || status=1
exit $status
