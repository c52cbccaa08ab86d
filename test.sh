#!/bin/bash
dotnet build src -o out -v q || exit 1
out/EmbeddedWebserver &
trap "kill $!" EXIT
for i in $(seq 50); do curl -s localhost:12000 >/dev/null && break; sleep 0.2; done
passed=0 failed=0
check()
{
    local got=$(curl -s -w ' %{http_code} %{content_type}' "${@:2}")
    if [[ $got =~ ^$1$ ]]; then ((passed++)); else ((failed++)); echo "FAIL ${*:2}: $got"; fi
}
url=http://127.0.0.1:12000
check 'Hello world! 200 ' $url/hello
check '\{ "value": [0-9]+} 200 application/json' $url/random
check '\{ "value": [0-9]+} 200 application/json' $url/rnd
check ' 404 ' $url/none
check ' 405 ' -d x $url/hello
check ' 403 ' --interface 127.0.1.1 localhost:12000/hello
echo "$passed passed, $failed failed"
((failed == 0))
