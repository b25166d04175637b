#!/bin/bash
# Builds the site and starts all it needs, until stopped: the Kerberos realm and the SQL Server stand-in
# of stubs/, fastcgi-mono-server4, and nginx on 127.0.0.1:8080. Prints the URL once the site answers.
set -e
cd "$(dirname "$0")"
site=$PWD/src/webtier_features/product_browser
run=$(mktemp -d)
trap 'rm -rf "$run"; kill 0' EXIT
dotnet build "$site" -v q -nologo
export KRB5_CONFIG=$PWD/stubs/krb5.conf KRB5_KDC_PROFILE=$PWD/stubs/krb5.conf KRB5CCNAME=FILE:$run/ccache
kdb5_util destroy -f >/dev/null 2>&1 || true
kdb5_util create -s -P richwebui >/dev/null
kadmin.local -q 'addprinc -pw web web' >/dev/null
kadmin.local -q 'addprinc -randkey MSSQLSvc/localhost' >/dev/null
krb5kdc -n &
python3 stubs/sqlserver.py "$site/App_Data/pubs.sql" &
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9000 &
cat > "$run/nginx.conf" <<END
events {}
http {
    server {
        listen 127.0.0.1:8080;
        location / {
            include /etc/nginx/fastcgi.conf;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
END
nginx -e stderr -c "$run/nginx.conf" -g "pid $run/nginx.pid; daemon off;" &
sleep 1
kinit web <<< web >/dev/null
until curl -sf -o /dev/null http://127.0.0.1:8080/product_browser.aspx; do sleep 1; done
echo http://127.0.0.1:8080/product_browser.aspx
wait
