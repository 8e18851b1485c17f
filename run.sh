#!/usr/bin/env bash
# Sets up and runs the back office on this machine: PostgreSQL, the services' stub, fastcgi-mono-server4 and nginx.
#   bash run.sh test    installs what is missing, starts everything, runs the tests, stops what it started
#   bash run.sh start   the same setup, then keeps the site up at http://127.0.0.1:8080/LogIn.aspx until stopped
set -euo pipefail
cd "$(dirname "$0")"
repo=$(pwd)
mode=${1:-}
[[ $mode == test || $mode == start ]] || { echo "usage: bash run.sh test|start" >&2; exit 2; }

missing=()
command -v mcs >/dev/null || missing+=(mono-devel)
command -v fastcgi-mono-server4 >/dev/null || missing+=(mono-fastcgi-server4)
command -v nginx >/dev/null || missing+=(nginx-light)
[[ -x /usr/lib/postgresql/15/bin/postgres ]] || missing+=(postgresql)
if ((${#missing[@]})); then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y "${missing[@]}"
fi

pids=()
started_pg=
stop() {
  ((${#pids[@]})) && kill "${pids[@]}" 2>/dev/null && wait "${pids[@]}" 2>/dev/null
  [[ -n $started_pg ]] && pg_ctlcluster 15 main stop
  return 0
}
trap stop EXIT
trap 'exit 130' INT TERM

if ! pg_ctlcluster 15 main status >/dev/null 2>&1; then
  pg_ctlcluster 15 main start
  started_pg=1
fi
sql() { runuser -u postgres -- psql -tAc "$1"; }
[[ $(sql "SELECT 1 FROM pg_roles WHERE rolname = 'backend'") == 1 ]] || sql "CREATE ROLE backend LOGIN PASSWORD 'backend'"
[[ $(sql "SELECT 1 FROM pg_database WHERE datname = 'backend'") == 1 ]] || runuser -u postgres -- createdb -O backend backend
PGPASSWORD=backend PGOPTIONS="-c client_min_messages=warning" psql -h 127.0.0.1 -U backend -d backend -v ON_ERROR_STOP=1 -q -f src/App_Data/schema.sql

dotnet build src/BackEnd.csproj -nologo -v q
dotnet build stubs/ApiStub -nologo -v q

rm -rf .run && mkdir .run
# The tests edit a copy of the stub's data; the start command serves stubs/ApiStub/data.json itself.
data=stubs/ApiStub/data.json
if [[ $mode == test ]]; then
  cp "$data" .run/data.json
  data=.run/data.json
fi
dotnet stubs/ApiStub/bin/Debug/net10.0/ApiStub.dll --urls http://127.0.0.1:8081 --data "$data" > .run/stub.log 2>&1 &
pids+=($!)
fastcgi-mono-server4 /applications=/:"$repo"/src /socket=tcp:127.0.0.1:9000 > .run/fastcgi.log 2>&1 &
pids+=($!)
nginx -p "$repo/" -c "$repo/host/nginx.conf" -e .run/nginx-error.log &
pids+=($!)

# The first request compiles the pages.
for _ in $(seq 120); do
  curl -sf -o /dev/null http://127.0.0.1:8081/none/StateMasterList && curl -sf -o /dev/null http://127.0.0.1:8080/LogIn.aspx && break
  sleep 1
done

if [[ $mode == test ]]; then
  STUB_DATA="$repo/.run/data.json" dotnet test tests/BackEnd.Tests -nologo
else
  echo "The site is up at http://127.0.0.1:8080/LogIn.aspx; Ctrl+C stops it."
  wait
fi
