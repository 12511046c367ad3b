#!/usr/bin/env bash
# Setup for dbProfile (run as root): installs Mono, Xvfb and the native libraries from Debian,
# registers the Snowflake stand-in and starts it. No Snowflake service can be had here, so
# PostgreSQL on this machine plays the warehouse: Debian's psqlODBC driver is registered with
# unixODBC under the Snowflake driver's name, SnowflakeDSIIDriver, and a small table is created in
# the database "warehouse" for the user profiler (password profiler).
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive

apt-get update -q
apt-get install -y -q mono-complete xvfb xauth libgdiplus libsqlite3-0 unixodbc odbc-postgresql postgresql gcc

odbcinst -i -d -r <<ODBC
[SnowflakeDSIIDriver]
Description=Snowflake stand-in: the PostgreSQL ODBC driver
Driver=/usr/lib/$(gcc -print-multiarch)/odbc/psqlodbcw.so
ODBC

service postgresql start
until su postgres -c "pg_isready -q"; do sleep 1; done

su postgres -c "psql -q -v ON_ERROR_STOP=1" <<'SQL'
select 'create role profiler login password ''profiler''' where not exists (select from pg_roles where rolname = 'profiler') \gexec
select 'create database warehouse owner profiler' where not exists (select from pg_database where datname = 'warehouse') \gexec
SQL

PGPASSWORD=profiler psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U profiler -d warehouse <<'SQL'
drop table if exists customers;
create table customers (
    customer_id   integer,
    customer_name varchar(30),
    balance       numeric(10,2),
    signup_date   date
);
insert into customers values
    (1, 'Ada',   120.50, '2021-01-15'),
    (2, 'Brian',  -3.25, '2021-02-28'),
    (3, 'Chen',    0.00, '2022-07-04'),
    (4, null,     88.10, null),
    (5, 'Dora',  410.00, '2023-12-31');
SQL
