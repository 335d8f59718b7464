#!/usr/bin/env bash
# Starts MariaDB on 127.0.0.1 if it is not running, then (re)creates the database ixlelin, its user,
# the schema, the data and the sign-in stand-in's demo session.
set -e
cd "$(dirname "$0")/.."
if ! mysqladmin ping --silent >/dev/null 2>&1; then
    [ -d /var/lib/mysql/mysql ] || mariadb-install-db --user=mysql >/dev/null
    mkdir -p /run/mysqld && chown mysql /run/mysqld
    (mysqld --user=mysql --bind-address=127.0.0.1 --skip-name-resolve >/tmp/mariadb.log 2>&1 &)
    for i in $(seq 30); do mysqladmin ping --silent >/dev/null 2>&1 && break; sleep 1; done
fi
mysql -uroot <<SQL
CREATE DATABASE IF NOT EXISTS ixlelin;
CREATE USER IF NOT EXISTS 'ixlelin'@'127.0.0.1' IDENTIFIED BY 'ixlelin';
CREATE USER IF NOT EXISTS 'ixlelin'@'localhost' IDENTIFIED BY 'ixlelin';
GRANT ALL ON ixlelin.* TO 'ixlelin'@'127.0.0.1', 'ixlelin'@'localhost';
SQL
cat db/schema.sql db/data.sql stubs/signin.sql | mysql -uroot ixlelin
