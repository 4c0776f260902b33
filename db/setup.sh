#!/bin/bash
# Installs what is missing (Mono, as root), starts PostgreSQL and creates the database "revenue"
# from db/, with the role "revenue" (password "revenue") that the App.config files name.
set -e
cd "$(dirname "$0")"
command -v mono >/dev/null || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel; }
# A server that was killed leaves its socket lock behind, naming a PID that a zombie or another process
# may still hold; when the cluster is down (its own status check), that lock is stale.
service postgresql status >/dev/null || rm -f /var/run/postgresql/.s.PGSQL.*
service postgresql start
su postgres -c "psql -q -v ON_ERROR_STOP=1" <<'SQL'
set client_min_messages = warning;
drop database if exists revenue;
drop role if exists revenue;
create role revenue login password 'revenue';
create database revenue owner revenue;
SQL
PGPASSWORD=revenue psql -q -v ON_ERROR_STOP=1 -h localhost -U revenue -d revenue -f schema.sql -f data.sql
