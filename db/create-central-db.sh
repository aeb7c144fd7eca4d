#!/bin/sh
# Creates the central PostgreSQL database from nothing: the role, then the database (dropped and
# made anew), then db/central/01_dialect.sql, 02_schema.sql and 03_seed.sql applied as that role.
# Run it as root on Debian (administration through the postgres account), as postgres, or as any
# user whose psql reaches the server as a superuser (PGUSER/PGPASSWORD are honoured then).
# QUAVORIX_DB_HOST/PORT/NAME/USER/PASSWORD override the defaults below.
set -eu
HOST=${QUAVORIX_DB_HOST:-127.0.0.1}
PORT=${QUAVORIX_DB_PORT:-5432}
NAME=${QUAVORIX_DB_NAME:-quavorix}
DBUSER=${QUAVORIX_DB_USER:-quavorix}
PASSWORD=${QUAVORIX_DB_PASSWORD:-quavorix}
DIR=$(cd "$(dirname "$0")" && pwd)/central
export PGOPTIONS="${PGOPTIONS:-} -c client_min_messages=warning"

admin_psql() {
  if [ "$(id -u)" = 0 ] && id postgres >/dev/null 2>&1; then
    (cd / && su postgres -c "psql -X -q -v ON_ERROR_STOP=1 -p $PORT -d postgres \"\$@\"" -- sh "$@")
  elif [ "$(id -un)" = postgres ]; then
    psql -X -q -v ON_ERROR_STOP=1 -p "$PORT" -d postgres "$@"
  else
    psql -X -q -v ON_ERROR_STOP=1 -h "$HOST" -p "$PORT" -d postgres "$@"
  fi
}

admin_psql -v dbname="$NAME" -v dbuser="$DBUSER" -v dbpass="$PASSWORD" <<'SQL'
SELECT format('CREATE ROLE %I LOGIN PASSWORD %L', :'dbuser', :'dbpass')
  WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = :'dbuser') \gexec
SELECT format('ALTER ROLE %I LOGIN PASSWORD %L', :'dbuser', :'dbpass') \gexec
SELECT format('DROP DATABASE IF EXISTS %I WITH (FORCE)', :'dbname') \gexec
SELECT format('CREATE DATABASE %I OWNER %I ENCODING %L TEMPLATE template0', :'dbname', :'dbuser', 'UTF8') \gexec
SQL

for f in 01_dialect.sql 02_schema.sql 03_seed.sql; do
  PGPASSWORD="$PASSWORD" psql -X -q -v ON_ERROR_STOP=1 -h "$HOST" -p "$PORT" -U "$DBUSER" -d "$NAME" -f "$DIR/$f" >/dev/null
done
echo "central database $NAME on $HOST:$PORT ready (user $DBUSER)"
