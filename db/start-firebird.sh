#!/usr/bin/env bash
# Starts the host of ScalesDbAccess, Debian's Firebird 3.0 server, on localhost:3050 (run as root),
# and creates /var/lib/firebird/3.0/data/scales.fdb from db/scales.sql when that file is absent.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
db=/var/lib/firebird/3.0/data/scales.fdb
export PATH="$PATH:/usr/sbin"

if ! command -v fbguard >/dev/null || ! command -v isql-fb >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y firebird3.0-server firebird3.0-utils
fi

listening() { (echo > /dev/tcp/127.0.0.1/3050) 2>/dev/null; }

if ! listening; then
    echo "create or alter user SYSDBA password 'masterkey'; commit;" |
        isql-fb -q -user SYSDBA /var/lib/firebird/3.0/system/security3.fdb
    install -d -o firebird -g firebird /run/firebird3.0
    runuser -u firebird -- /usr/sbin/fbguard -daemon -forever
    for _ in $(seq 60); do listening && break; sleep 1; done
    listening || { echo "Firebird did not start on localhost:3050" >&2; exit 1; }
fi

if [ ! -f "$db" ]; then
    printf "create database 'localhost:%s' user 'SYSDBA' password 'masterkey';\ninput '%s';\ncommit;\n" \
        "$db" "$here/scales.sql" | isql-fb -q -bail
fi
