#!/bin/bash
# Starts e-saathi at http://127.0.0.1:8080/ with the SQL Server stand-in, fastcgi-mono-server4 and nginx,
# then runs the command given, if any, on a new database; all three stop with it, or on Ctrl+C.
cd "$(dirname "$0")" || exit
site=$PWD/src/e-saathi
db=$site/App_Data/saathi.db
[ $# = 0 ] || db=$(mktemp -u)
dotnet build src/e-saathi || exit
trap 'kill $(jobs -p) 2>/dev/null' EXIT
python3 stubs/sqlserver.py "$site/App_Data/saathi.sql" "$db" &
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9000 &
sed "s|SITE|$site|" nginx.conf > /tmp/e-saathi-nginx.conf
nginx -c /tmp/e-saathi-nginx.conf &
curl -sf --retry 120 --retry-all-errors --retry-delay 1 -o /dev/null http://127.0.0.1:8080/
[ $# = 0 ] || { "$@"; exit; }
echo "e-saathi: http://127.0.0.1:8080/"
wait
