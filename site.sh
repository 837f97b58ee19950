#!/bin/bash
# bash site.sh build | start | stop | test
cd "$(dirname "$0")"
run=/tmp/appfreedom
case $1 in
build) dotnet build Web/Web.csproj ;;
start)
    mkdir -p $run
    fastcgi-mono-server4 /applications=/:$PWD/Web /socket=tcp:127.0.0.1:9000 > $run/mono.log 2>&1 &
    nginx -p $run/ -c $PWD/nginx.conf
    for i in {1..120}; do curl -sf -o /dev/null 127.0.0.1:8080/Login.aspx && break; sleep 1; done ;;
stop)
    nginx -p $run/ -c $PWD/nginx.conf -s stop
    pkill -f fastcgi-mono-server4 ;;
test)
    bash $0 build && bash $0 start && dotnet test Tests; status=$?
    bash $0 stop; exit $status ;;
esac
