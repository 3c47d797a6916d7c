#!/bin/bash
cd "$(dirname "$0")/.." && dotnet build src/DepremsizHayat.Job -v q || exit 1
db=depremsizhayat_test
dropdb --if-exists $db && createdb $db && psql -qX -d $db -f src/DepremsizHayat.Business/schema.sql || exit 1
q() { psql -qtAX -d $db -c "$1"; }
request() { q "SELECT STATUS FROM ANALYSE_REQUEST WHERE ANALYSE_REQUEST_ID = $1"; }
status() { q "SELECT concat(ANALYSE_REQUEST_ID, STATUS, USER_ID) FROM USER_ANALYSE_REQUEST WHERE USER_ANALYSE_REQUEST_ID = $1"; }
poll() { for i in $(seq 25); do [ "$(status 5)" = $1 ] && return; sleep 1; done; }
passed=0 failed=0
check() { [ "$1" = $2 ] && passed=$((passed + 1)) || { failed=$((failed + 1)); echo "FAIL at line $BASH_LINENO: $1"; }; }
q "INSERT INTO ANALYSE_REQUEST (CREATED_DATE) VALUES (now() - interval '2 days'), (now());
INSERT INTO USER_ANALYSE_REQUEST (ANALYSE_REQUEST_ID, STATUS, CREATED_DATE) SELECT 2, s, now() - d * interval '1 day'
FROM (VALUES ('WAITING', 2), ('WAITING', 0), ('ACCEPTED', 3), ('ACCEPTED', 1)) v (s, d)"
src/DepremsizHayat.Job/bin/Debug/net10.0/DepremsizHayat.Job "Host=/var/run/postgresql;Database=$db" & pid=$!
poll 1QUEUE; sleep 6
check "$(request 1)" CONFIRMED
check "$(request 2)" PENDING
check "$(status 1)" 2CANCELED
check "$(status 2)" 2WAITING
check "$(status 3)" 2CANCELED
check "$(status 4)" 2ACCEPTED
check "$(status 5)" 1QUEUE
q "INSERT INTO \"USER\" (IS_EXPERT) VALUES (false), (true)"
poll 1WAITING2
check "$(status 5)" 1WAITING2
kill $pid
echo "$passed passed, $failed failed"
[ $failed = 0 ]
