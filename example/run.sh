#!/usr/bin/env bash
# The start: runs the example (the host's part) on the request files given, against the payment
# gateway stand-in on 127.0.0.1:18808. Builds nothing: run `dotnet build CyriVio.slnx` first.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
root=$(dirname "$here")
bin=$here/bin/Debug/net48
url=http://127.0.0.1:18808/
key=cyrivio-demo-key
files=()
for f in "$@"; do files+=("$(realpath "$f")"); done
if [ ! -f "$bin/till.db" ]; then
    cat "$root/db/POS_INTERFACE.sql" "$root/stubs/CommonService/o2o_payment.sql" | sqlite3 "$bin/till.db"
    sqlite3 "$bin/till.db" "insert into POS_INTERFACE (ID,NAME,APPKEY,APPSECRET,URL,VAL1,VAL2,FDBH) values (808,'SJ','$key','$key','$url','PARTNER01','MERCHANT01','-1')"
fi
if ! (exec 3<>/dev/tcp/127.0.0.1/18808) 2>/dev/null; then
    nohup mono "$root/stubs/PayGateway/bin/Debug/net48/PayGateway.exe" "$url" "$key" >"$bin/PayGateway.out" 2>&1 &
    for i in $(seq 20); do (exec 3<>/dev/tcp/127.0.0.1/18808) 2>/dev/null && break; sleep 0.5; done
fi
cd "$bin"
mono Example.exe "${files[@]}"
