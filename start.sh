#!/usr/bin/env bash
# Builds FT into bin/, starts PostgreSQL with db/mf.sql loaded afresh, and serves the site with
# fastcgi-mono-server4 behind nginx on http://127.0.0.1:8080/. "./start.sh test" then runs the tests.
set -e
cd "$(dirname "$0")"
ROOT=$PWD RUN=/tmp/marketwatch
mkdir -p "$RUN"

dotnet build FT -nologo -v q

service postgresql start
su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname = 'mf'\"" | grep -q 1 ||
    su postgres -c "psql -qc \"CREATE ROLE mf LOGIN PASSWORD 'mf'\" && createdb -O mf mf"
PGPASSWORD=mf psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U mf -d mf -f db/mf.sql

pkill -f fastcgi-mono-server4 && while pgrep -f fastcgi-mono-server4 > /dev/null; do sleep 0.5; done || true
# The old server's closed connections hold port 9000 (hex 2328) for up to a minute after it stops.
while grep -q "^ *[0-9]*: 0100007F:2328 " /proc/net/tcp; do sleep 1; done
[ -f "$RUN/nginx.pid" ] && nginx -c "$RUN/nginx.conf" -s stop 2>/dev/null || true
cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:8080;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME $ROOT\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
nginx -c "$RUN/nginx.conf"
nohup fastcgi-mono-server4 /applications=/:"$ROOT" /socket=tcp:127.0.0.1:9000 > "$RUN/site.log" 2>&1 &

# The first request compiles the pages: give it time.
for i in $(seq 60); do
    curl -sf -o /dev/null --max-time 60 http://127.0.0.1:8080/stubs/SignIn.aspx?uid=1 && break
    [ "$i" = 60 ] && { echo "The site did not start: see $RUN/site.log"; exit 1; }
    sleep 1
done
echo "Market Watch: sign in at http://127.0.0.1:8080/stubs/SignIn.aspx?uid=1&exch=1,2,3 (log: $RUN/site.log)"

if [ "$1" = test ]; then
    dotnet test tests -nologo
fi
