#!/usr/bin/env bash
# ./run.sh       installs what is missing, builds, loads the database and starts the site on 127.0.0.1
# ./run.sh test  the same, then runs the tests against the site, then stops what it started
# ./run.sh stop  stops the site
set -e
cd "$(dirname "$0")"
ROOT=$(pwd)
PORT=8080                # the site; the tests' second application (°C, security level 1) is on PORT+1
OUT=$ROOT/build
export PGPASSWORD=webclient

stop() {
    [ -f "$OUT/nginx.pid" ] && nginx -c "$OUT/nginx.conf" -s stop 2>/dev/null || true
    for f in "$OUT"/fastcgi-*.pid; do [ -f "$f" ] && kill "$(cat "$f")" 2>/dev/null; rm -f "$f"; done
    return 0
}
[ "$1" = stop ] && { stop; exit 0; }

missing=""
for p in mono-devel mono-fastcgi-server4 nginx-light postgresql curl; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi

dotnet build WebClient.slnx
stop

# PostgreSQL (stands in for SQL Server): the database with its schema and the controller's stand-in data
service postgresql start
su postgres -c "psql -q -c \"DO 'BEGIN CREATE ROLE webclient LOGIN PASSWORD ''webclient''; EXCEPTION WHEN duplicate_object THEN NULL; END'\""
su postgres -c "dropdb --if-exists webclient && createdb -O webclient webclient"
psql -h 127.0.0.1 -U webclient -d webclient -q -v ON_ERROR_STOP=1 -f src/WebClient/App_Data/schema.sql -f stubs/controller-data.sql

# The site: fastcgi-mono-server4 behind nginx
sites="$ROOT/src/WebClient"
if [ "$1" = test ]; then
    rm -rf "$OUT/WebClientCelsius" && cp -r src/WebClient "$OUT/WebClientCelsius"
    sed -i -e 's/"TempUnitF" value="1"/"TempUnitF" value="0"/' -e 's/"SecurityLevel" value="9"/"SecurityLevel" value="1"/' "$OUT/WebClientCelsius/Web.config"
    sites="$sites $OUT/WebClientCelsius"
fi
servers=""
n=0
for site in $sites; do
    fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$((PORT + 1000 + n)) > "$OUT/fastcgi-$n.log" 2>&1 &
    echo $! > "$OUT/fastcgi-$n.pid"
    servers="$servers server { listen 127.0.0.1:$((PORT + n)); root $site; index Default.aspx;
        location / { include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO \"\";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_pass 127.0.0.1:$((PORT + 1000 + n)); } }"
    n=$((n + 1))
done
cat > "$OUT/nginx.conf" <<EOF
user root;
pid $OUT/nginx.pid;
error_log $OUT/nginx-error.log;
events {}
http { access_log off; $servers }
EOF
nginx -c "$OUT/nginx.conf"

# The first request compiles the site
for i in $(seq 0 $((n - 1))); do
    for t in $(seq 1 120); do
        curl -sf -o /dev/null "http://127.0.0.1:$((PORT + i))/" && break
        sleep 1
    done
done
echo "WebClient: http://127.0.0.1:$PORT/ (log: src/WebClient/App_Data/WebClient.log)"

if [ "$1" = test ]; then
    status=0
    WEBCLIENT_URL=http://127.0.0.1:$PORT/ WEBCLIENT_CELSIUS_URL=http://127.0.0.1:$((PORT + 1))/ \
        dotnet test tests/WebClient.Tests || status=$?
    stop
    service postgresql stop
    exit $status
fi
