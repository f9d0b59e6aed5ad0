#!/usr/bin/env bash
# Builds the launcher, runs it as a user does and checks what each job did.
cd "$(dirname "$0")"
dotnet build -nodeReuse:false -p:UseSharedCompilation=false || exit 1
pass=0 fail=0
check() { if eval "$2"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $1"; fi; }
tmp=$(mktemp -d)
exe=src/Client/bin/Debug/net48
banner="Product Portfolio from Northwind Stage Systems, Inc."

# No Product Portfolio.exe two folders above: banner, nothing started, exit 0.
mkdir -p $tmp/a/b/c && cp $exe/Client.exe $tmp/a/b/c
mono $tmp/a/b/c/Client.exe > $tmp/alone
check "no exe: exit 0" '[ $? = 0 ]'
check "no exe: banner only" 'grep -qx "$banner" $tmp/alone && ! grep -q running $tmp/alone'

# The other jobs share the last run, so the stand-in's exit overlaps no scan.
cp "$(command -v sleep)" "$tmp/Product Portfolio"
"$tmp/Product Portfolio" 60 & stuck=$!
chmod 755 $exe
mono $exe/Client.exe > $tmp/out
check "exit 0" '[ $? = 0 ]'
check "banner" 'grep -qx "$banner" $tmp/out'
wait $stuck
check "kills stuck process" '[ $? = 137 ]'
check "folder open to all" '[ $(stat -c %a $exe) = 777 ]'
for i in $(seq 10); do grep -q running $tmp/out && break; sleep 1; done
check "starts Product Portfolio" 'grep -qx "Product Portfolio is running." $tmp/out'

rm -rf $tmp
echo "$pass passed, $fail failed"
[ $fail = 0 ]
