#!/bin/bash
# Builds the site, starts PostgreSQL (creating the database once), fastcgi-mono-server4 and nginx; the site answers on http://localhost:8080/.
set -e
cd "$(dirname "$0")"
site=$PWD/src/MvcApplication1
dotnet build src/MvcApplication1 -v q -nologo
service postgresql start
if ! su postgres -c "psql -lqt" | grep -qw crcdb; then
    su postgres -c "psql -c \"CREATE ROLE crc LOGIN PASSWORD 'crc'\" -c 'CREATE DATABASE crcdb OWNER crc'"
    PGPASSWORD=crc psql -q -h localhost -U crc crcdb -f "$site/App_Data/CRCDB.sql"
fi
while pkill -f fastcgi-mono-server4; do sleep 1; done
nohup fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9000 > /tmp/crc-fastcgi.log 2>&1 &
cat > /tmp/crc-nginx.conf <<CONF
pid /tmp/crc-nginx.pid;
error_log /tmp/crc-nginx.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:8080;
        root $site;
        # uploads are sent as they are, never run
        location /Files/ {}
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
nginx -c /tmp/crc-nginx.conf -s reload 2> /dev/null || nginx -c /tmp/crc-nginx.conf
# the first request starts the application
for i in {1..60}; do curl -sf -o /dev/null http://localhost:8080/Guest/guest_index && exit; sleep 1; done
exit 1
