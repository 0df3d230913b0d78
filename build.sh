#!/usr/bin/env bash
# Installs what is missing (Debian, as root), builds all parts and runs the tests.
set -e
cd "$(dirname "$0")"

need=""
for p in mono-complete mono-4.0-service xvfb xauth firebird3.0-server locales; do
	dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y $need
fi

# the users' culture, also for Mono's Encoding.Default
if ! locale -a | grep -qi '^ru_RU.utf8$'; then
	sed -i 's/^# *ru_RU.UTF-8 UTF-8/ru_RU.UTF-8 UTF-8/' /etc/locale.gen
	locale-gen
fi

dotnet build SyviTor.slnx

# Firebird: the server, and a fresh test database with the LOG table
service firebird3.0 start
. /etc/firebird/3.0/SYSDBA.password
db=/var/lib/firebird/3.0/data/syvitor_test.fdb
rm -f "$db"
echo "CREATE DATABASE 'localhost:$db' DEFAULT CHARACTER SET UTF8;" | isql-fb -q -u "$ISC_USER" -p "$ISC_PASSWORD"
isql-fb -q -u "$ISC_USER" -p "$ISC_PASSWORD" -i SyviTor.Logger/sql/LOG.sql "localhost:$db"
export SYVITOR_FB_CONNECTION="DataSource=127.0.0.1;Database=$db;User=$ISC_USER;Password=$ISC_PASSWORD;Charset=UTF8"

export MONO_IOMAP=all LANG=ru_RU.UTF-8
rm -f tests/bin/results.xml
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
	tests/bin/Debug/net48/SyviTor.Tests.dll -noappdomain -xml tests/bin/results.xml || true
passed=$(grep -o 'passed="[0-9]*"' tests/bin/results.xml | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' tests/bin/results.xml | head -1 | tr -dc 0-9)
errors=$(grep -o 'errors="[0-9]*"' tests/bin/results.xml | head -1 | tr -dc 0-9)
echo "${passed:-0} passed, $((${failed:-1} + ${errors:-0})) failed"
[ "${passed:-0}" -gt 0 ] && [ "$((${failed:-1} + ${errors:-0}))" -eq 0 ]
