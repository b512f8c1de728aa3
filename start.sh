#!/bin/bash
cd "$(dirname "$0")" && dotnet build src -nologo -v q || exit 1
(cd src && exec fastcgi-mono-server4 /applications=/:"$PWD" /socket=tcp:127.0.0.1:23958) & fcgi=$!
nginx -p "$PWD/" -c nginx.conf & web=$!
trap exit INT TERM
trap 'kill $fcgi $web 2>/dev/null; wait' EXIT
wait -n
