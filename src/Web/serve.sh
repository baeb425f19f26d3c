#!/bin/sh
# Serves this site on http://127.0.0.1:8080/site/ : fastcgi-mono-server4 behind nginx.
# bin/Common.dll comes from the build of src/Common.
cd "$(dirname "$0")"
fastcgi-mono-server4 /applications=/site:"$PWD" /socket=tcp:127.0.0.1:9000 &
exec nginx -c "$PWD/nginx.conf" -g "daemon off;"
