#!/usr/bin/env bash
# Sourced by start.sh and test.sh: starts and stops a private MariaDB on 127.0.0.1 with the module's database.
# WGR_RUN is the folder (outside the tracked tree) that holds what these services write.

WGR_ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
[ -n "${WGR_RUN:-}" ] || { WGR_RUN="$(mktemp -d /tmp/wgr-run.XXXXXX)"; WGR_RUN_TEMP=1; }
WGR_DB_NAME="wgr"

wgr_free_port() {
    python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])'
}

wgr_sql() {
    mariadb --no-defaults --protocol=tcp -h 127.0.0.1 -P "$WGR_DB_PORT" -u root "$@"
}

# Starts MariaDB, creates the database and loads every install script of the module and the host
wgr_start_db() {
    WGR_DB_PORT="$(wgr_free_port)"
    mkdir -p "$WGR_RUN/db"
    mariadb-install-db --no-defaults --auth-root-authentication-method=normal --user="$(id -un)" \
        --datadir="$WGR_RUN/db/data" >"$WGR_RUN/db/install.log" 2>&1
    mariadbd --no-defaults --datadir="$WGR_RUN/db/data" --socket="$WGR_RUN/db/mysqld.sock" \
        --pid-file="$WGR_RUN/db/mysqld.pid" --bind-address=127.0.0.1 --port="$WGR_DB_PORT" \
        --skip-name-resolve --user="$(id -un)" >"$WGR_RUN/db/mariadb.log" 2>&1 &
    WGR_DB_PID=$!
    for _ in $(seq 1 60); do
        wgr_sql -e "SELECT 1" >/dev/null 2>&1 && break
        sleep 0.5
    done
    wgr_sql -e "CREATE DATABASE $WGR_DB_NAME CHARACTER SET utf8mb4"
    for f in $WGR_SQL_FILES; do
        wgr_sql "$WGR_DB_NAME" < "$WGR_ROOT/$f"
    done
    WGR_CONNECTION="Server=127.0.0.1;Port=$WGR_DB_PORT;Database=$WGR_DB_NAME;User ID=root;Password=;"
    # The settings file that the tests' and the site's config files read (appSettings file="wgr.db.config")
    cat > "$WGR_RUN/wgr.db.config" <<CONFIG
<appSettings>
  <add key="connectionString" value="$WGR_CONNECTION" />
  <add key="SiteSqlServer" value="$WGR_CONNECTION" />
</appSettings>
CONFIG
}

wgr_stop() {
    [ -n "${WGR_DB_PID:-}" ] && kill "$WGR_DB_PID" 2>/dev/null && wait "$WGR_DB_PID" 2>/dev/null
    WGR_DB_PID=""
    [ -n "${WGR_RUN_TEMP:-}" ] && rm -rf "$WGR_RUN"
}

# The module's install SQL, then the host's
WGR_SQL_FILES="002_WoWGuildRoster/sql/WoWGuildRoster.sql"
