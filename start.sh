#!/usr/bin/env bash
# Serves the web service at http://127.0.0.1:PORT/ReportingWebService.asmx (PORT: the first argument, 8080 by default)
# under Mono's fastcgi-mono-server4 behind nginx, with the SQL Server stand-in (stubs/sqlserver) on 127.0.0.1:14330,
# the port that the shipped data map names. It builds first if needed, and stops all it started when it is stopped.
# WEB_ROOT names another application folder (one holding bin/, the .asmx, Web.config and a data map) to serve instead of src/.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
port=${1:-8080}
web=${WEB_ROOT:-$here/src}
if [ ! -f "$here/src/bin/ReportingWebService.dll" ] || [ -n "$(find "$here/src" "$here/stubs/ServiceReference1" -newer "$here/src/bin/ReportingWebService.dll" \( -name '*.cs' -o -name '*.txt' -o -name '*.csproj' \) -not -path '*/obj/*')" ]; then
    dotnet build "$here/src" -nologo -v q >&2
fi
run=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
python3 "$here/stubs/sqlserver/tds_server.py" --port 14330 --seed "$here/stubs/sqlserver/seed.sql" &
fastcgi-mono-server4 --applications=/:"$web" --socket=unix:"$run/fcgi.sock" >"$run/fastcgi.log" 2>&1 &
cat > "$run/nginx.conf" <<CONF
$( [ "$(id -u)" = 0 ] && echo 'user root;' )
worker_processes 1;
pid $run/nginx.pid;
error_log $run/error.log;
events { worker_connections 64; }
http {
    access_log off;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    proxy_temp_path $run/proxy;
    uwsgi_temp_path $run/uwsgi;
    scgi_temp_path $run/scgi;
    server {
        listen 127.0.0.1:$port;
        root $web;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass unix:$run/fcgi.sock;
        }
    }
}
CONF
nginx -c "$run/nginx.conf" -p "$run" -g 'daemon off;' &
echo "http://127.0.0.1:$port/ReportingWebService.asmx"
wait
