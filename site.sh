#!/usr/bin/env bash
# Dipendenti_viewer_asp: ./site.sh start | stop | test
#   start: MariaDB, schema, build, fastcgi-mono-server4 and nginx on 127.0.0.1:$PORT (8080)
#   test:  start on the tests' own data (tests/data.sql replaces the databases it names), run the tests, stop
set -euo pipefail
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
RUN=/tmp/dipendenti_viewer_asp
conf() { sed -n "s/.*key=\"$1\" value=\"\([^\"]*\)\".*/\1/p" src/Web.config; }

start() {
  stop
  service mariadb start >/dev/null
  mysql -e "CREATE USER IF NOT EXISTS '$(conf db_user)'@'localhost' IDENTIFIED BY '$(conf db_password)';
            GRANT ALL ON *.* TO '$(conf db_user)'@'localhost'"
  mysql < db/npuntocassa.sql
  mysql < stubs/ws_inglot.sql
  if [ -n "${1:-}" ]; then mysql < "$1"; fi
  dotnet build src -v q -nologo
  mkdir -p $RUN
  fastcgi-mono-server4 --applications=/:$PWD/src --socket=tcp:127.0.0.1:$FCGI_PORT > $RUN/fastcgi.log 2>&1 &
  echo $! > $RUN/fastcgi.pid
  cat > $RUN/nginx.conf <<EOF
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:$PORT;
    root $PWD/src;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
EOF
  nginx -c $RUN/nginx.conf
  for i in $(seq 120); do curl -sf -o /dev/null "http://127.0.0.1:$PORT/image/logo.png" && break; sleep 1; done
  echo "http://127.0.0.1:$PORT/home.aspx?idoperatore=1"
}

stop() {
  if [ -f $RUN/nginx.pid ]; then nginx -c $RUN/nginx.conf -s stop || true; fi
  if [ -f $RUN/fastcgi.pid ]; then kill "$(cat $RUN/fastcgi.pid)" 2>/dev/null || true; rm -f $RUN/fastcgi.pid; fi
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  test) trap stop EXIT; start tests/data.sql; SITE_URL=http://127.0.0.1:$PORT/ dotnet test tests ;;
  *) echo "usage: $0 start|stop|test" >&2; exit 2 ;;
esac
