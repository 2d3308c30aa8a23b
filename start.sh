#!/usr/bin/env bash
# Builds and starts the site: the SQL Server stand-in, fastcgi-mono-server4 and nginx.
# Stopping this script (Ctrl-C, or a signal) stops all three.
# RUN_DIR (default .run) holds the run files; DATA_DIR (default RUN_DIR/data) the databases.
# WEB_PORT (8080) and FCGI_PORT (9000) may be set; the database port is the one in web/Web.config.
set -euo pipefail
top=$(cd "$(dirname "$0")" && pwd)
cd "$top"
run=$(mkdir -p "${RUN_DIR:-.run}" && cd "${RUN_DIR:-.run}" && pwd)
data=${DATA_DIR:-$run/data}
web_port=${WEB_PORT:-8080}
fcgi_port=${FCGI_PORT:-9000}
setting() { sed -n "s/.*key=\"$1\" value=\"\([^\"]*\)\".*/\1/p" web/Web.config; }
sql_port=$(setting server | cut -d, -f2)
mkdir -p "$data" "$run/tmp" "$run/nginx" web/Temp web/Template web/TempDb web/Data

dotnet build lib/Valid49.csproj -nologo -v q >"$run/build.log" || { cat "$run/build.log"; exit 1; }
dotnet build stubs/SqlServer -nologo -v q -o "$run/sqlserver" >>"$run/build.log" || { cat "$run/build.log"; exit 1; }

pids=()
stop() { trap - EXIT INT TERM; kill "${pids[@]}" 2>/dev/null || true; wait 2>/dev/null || true; }
trap stop EXIT
trap 'exit 0' INT TERM

dotnet "$run/sqlserver/SqlServer.dll" "$sql_port" "$data" "$(setting uid)" "$(setting pwd)" db "$(setting database)" \
    >"$run/sqlserver.log" 2>&1 &
pids+=($!)

TMPDIR=$run/tmp MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$top/web" /socket=tcp:127.0.0.1:$fcgi_port \
    >"$run/fastcgi.log" 2>&1 &
pids+=($!)

cat >"$run/nginx/nginx.conf" <<CONF
daemon off;
pid $run/nginx/nginx.pid;
error_log $run/nginx/error.log;
events {}
http {
    access_log off;
    client_max_body_size 50m;
    client_body_temp_path $run/nginx/body;
    fastcgi_temp_path $run/nginx/fastcgi;
    proxy_temp_path $run/nginx/proxy;
    uwsgi_temp_path $run/nginx/uwsgi;
    scgi_temp_path $run/nginx/scgi;
    server {
        listen 127.0.0.1:$web_port;
        root $top/web;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_index Default.aspx;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$fcgi_port;
        }
    }
}
CONF
nginx -c "$run/nginx/nginx.conf" -e "$run/nginx/error.log" &
pids+=($!)

echo "Site: http://127.0.0.1:$web_port/"
echo "Demo logins: admin / admin123 (admin), user1 / user123 (standard user)"
wait -n "${pids[@]}"
