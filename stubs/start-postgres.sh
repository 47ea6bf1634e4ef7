#!/usr/bin/env bash
# Stand-in for the SQL Server the plug-ins were written for: starts the local PostgreSQL cluster of the
# newest version installed and creates the role and database named by the default ERP_DB connection string.
set -e
ver=$(ls /usr/lib/postgresql | sort -n | tail -1)
if ! pg_lsclusters -h | grep -q "^$ver main"; then pg_createcluster "$ver" main; fi
pg_ctlcluster "$ver" main start 2>/dev/null || true
for i in $(seq 1 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
su postgres -c "psql -tAc \"select 1 from pg_roles where rolname='erp'\"" | grep -q 1 \
  || su postgres -c "psql -c \"create role erp login superuser password 'erp'\""
su postgres -c "psql -tAc \"select 1 from pg_database where datname='erp'\"" | grep -q 1 \
  || su postgres -c "createdb -O erp erp"
echo "PostgreSQL $ver is up on 127.0.0.1:5432 (database erp, role erp)"
