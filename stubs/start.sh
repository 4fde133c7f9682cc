#!/usr/bin/env bash
# Starts what the tests and the example need: MariaDB (Debian's mariadb-server, installed when missing), the
# vendor database loaded afresh from src/Database/schema.sql with its user, and the SQL Server stand-in
# (stubs/SqlServer) on 127.0.0.1:${SQLSERVER_STUB_PORT:-1433}, left running in the background.
set -euo pipefail
cd "$(dirname "$0")/.."
port=${SQLSERVER_STUB_PORT:-1433}

if ! command -v mariadbd >/dev/null; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi
if ! mariadb-admin ping --silent >/dev/null 2>&1; then
    service mariadb start >/dev/null
fi
mariadb <<'SQL'
DROP DATABASE IF EXISTS vendor;
CREATE DATABASE vendor CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'vendor'@'localhost' IDENTIFIED BY 'vendor';
CREATE USER IF NOT EXISTS 'vendor'@'127.0.0.1' IDENTIFIED BY 'vendor';
GRANT ALL ON vendor.* TO 'vendor'@'localhost', 'vendor'@'127.0.0.1';
SQL
mariadb vendor < src/Database/schema.sql

answers() { (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; }
if ! answers; then
    dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q -o stubs/SqlServer/out >/dev/null
    nohup dotnet stubs/SqlServer/out/SqlServer.dll > stubs/SqlServer/out/server.log 2>&1 &
    for _ in $(seq 1 100); do answers && break; sleep 0.2; done
    answers || { echo "start: the SQL Server stand-in did not start, see stubs/SqlServer/out/server.log"; exit 1; }
fi
echo "start: MariaDB and the SQL Server stand-in (127.0.0.1:$port) are running"
