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

# Assembles the stand-in DNN site in $WGR_RUN/site: the host at its root, the module's web files and overlib
# under DesktopModules/IXNELIO-WoWGuildRoster, the built assemblies in bin/
wgr_assemble_site() {
    WGR_SITE="$WGR_RUN/site"
    local module="$WGR_SITE/DesktopModules/IXNELIO-WoWGuildRoster"
    rm -rf "$WGR_SITE" && mkdir -p "$module" "$WGR_SITE/bin"
    cp -r "$WGR_ROOT/stubs/dnn-host/." "$WGR_SITE/"
    find "$WGR_ROOT/MelviVan.WoWGuildRoster.UI.DNN" \( -name '*.ascx' -o -name '*.asmx' -o -name '*.dnn' \) -not -path '*/obj/*' -not -path '*/bin/*' \
        -exec cp {} "$module/" \;
    [ -f "$WGR_ROOT/stubs/overlib.js" ] && cp "$WGR_ROOT/stubs/overlib.js" "$module/"
    cp "$WGR_ROOT"/MelviVan.WoWGuildRoster.UI.DNN/bin/Debug/net48/*.dll "$WGR_SITE/bin/"
    cp "$WGR_RUN/wgr.db.config" "$WGR_SITE/"
}

# Serves the assembled site: fastcgi-mono-server4 behind nginx, both on 127.0.0.1
wgr_start_site() {
    WGR_FCGI_PORT="$(wgr_free_port)"
    WGR_WEB_PORT="$(wgr_free_port)"
    mkdir -p "$WGR_RUN/nginx/tmp"
    fastcgi-mono-server4 /applications=/:"$WGR_SITE" /socket=tcp:127.0.0.1:"$WGR_FCGI_PORT" \
        >"$WGR_RUN/fastcgi.log" 2>&1 &
    WGR_FCGI_PID=$!
    cat > "$WGR_RUN/nginx/nginx.conf" <<CONF
daemon off;
# The workers write request bodies and responses under \$WGR_RUN, which only its user may enter
user $(id -un);
pid $WGR_RUN/nginx/nginx.pid;
error_log $WGR_RUN/nginx/error.log;
events { }
http {
    access_log $WGR_RUN/nginx/access.log;
    client_body_temp_path $WGR_RUN/nginx/tmp/body;
    fastcgi_temp_path $WGR_RUN/nginx/tmp/fastcgi;
    proxy_temp_path $WGR_RUN/nginx/tmp/proxy;
    uwsgi_temp_path $WGR_RUN/nginx/tmp/uwsgi;
    scgi_temp_path $WGR_RUN/nginx/tmp/scgi;
    server {
        listen 127.0.0.1:$WGR_WEB_PORT;
        root $WGR_SITE;
        index Default.aspx;
        # Mono renders the ~ of a ScriptReference added in code literally
        location /~/ { rewrite ^/~/(.*)\$ /\$1 last; }
        location / {
            fastcgi_pass 127.0.0.1:$WGR_FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
        }
    }
}
CONF
    nginx -c "$WGR_RUN/nginx/nginx.conf" -p "$WGR_RUN/nginx" >"$WGR_RUN/nginx/stderr.log" 2>&1 &
    WGR_NGINX_PID=$!
    WGR_URL="http://127.0.0.1:$WGR_WEB_PORT/"
    # The first request compiles the site's pages
    for _ in $(seq 1 120); do
        curl -s -o /dev/null -m 60 "${WGR_URL}Default.aspx" && break
        sleep 0.5
    done
}

wgr_stop() {
    for pid in ${WGR_NGINX_PID:-} ${WGR_FCGI_PID:-} ${WGR_DB_PID:-}; do
        kill "$pid" 2>/dev/null && wait "$pid" 2>/dev/null
    done
    WGR_NGINX_PID="" WGR_FCGI_PID="" WGR_DB_PID=""
    [ -n "${WGR_RUN_TEMP:-}" ] && rm -rf "$WGR_RUN"
}

# The module's install SQL, then the host's
WGR_SQL_FILES="MelviVan.WoWGuildRoster/sql/WoWGuildRoster.sql MelviVan.WoWGuildRoster.UI.DNN/sql/WoWGuildRoster.DNN.sql stubs/dnn-host/App_Data/host.sql"
