#!/bin/bash
# One test a job, end to end against the site as start.sh runs it; stops what it started.
cd "$(dirname "$0")"
site=http://127.0.0.1:8080
log=$(mktemp)
setsid bash start.sh > "$log" 2>&1 &
trap "kill -- -$!; rm $log" EXIT
for i in $(seq 300); do grep -q "^$site" "$log" && break; sleep 1; done

field() { grep -o "id=\"$1\" value=\"[^\"]*\"" <<< "$page" | cut -d'"' -f4; }
post() {
    page=$(curl -s "$1" --data-urlencode "__VIEWSTATE=$(field __VIEWSTATE)" \
        --data-urlencode "__EVENTVALIDATION=$(field __EVENTVALIDATION)" "${@:2}")
}

browse() {
    page=$(curl -s $site/product_browser.aspx)
    [[ $page == *'Ledgers for Beginners'* && $page == *'Running a Corner Shop'* && $page != *'Web Tier'* ]]
}

details() {
    browse && post $site/product_browser.aspx --data-urlencode '__EVENTTARGET=MyDataList$ctl01$ctl00'
    [[ $page == *'<span id="DetailsTitle">Running a Corner Shop</span>'* && $page == *'Title ID: </b>BU2002'*
        && $page == *'Publisher ID: </b>0877'* && $page == *'Category: </b>business'* && $page == *'Price: </b> $ 22.95'*
        && $page == *'src="images/title-BU2002.gif"'* && $page == *'href="purchase.aspx?titleid=BU2002"'* ]]
}

purchase_page() {
    page=$(curl -s "$site/purchase.aspx?titleid=PC3003")
    [[ $page == *'<h3>Programming the Web Tier</h3>'* && $page != *'Ledgers'* ]]
}

purchase() {
    local url="$site/purchase.aspx?titleid=BU1001"
    page=$(curl -s "$url")
    post "$url" -d Submit1=Purchase -d Text1=Ann -d Text2=1234567812345678 -d Text3=Home
    [[ $page == *'Purchase Made!!!'* && $page != *'Please enter your name'* && $page != *'16 digits'* ]] || return
    post "$url" -d Submit1=Purchase -d Text1= -d Text2=1234 -d Text3=Home
    [[ $page == *'Please enter your name'* && $page == *'Card number must be 16 digits'* ]]
}

passed=0 failed=0
for test in browse details purchase_page purchase; do
    if $test; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAILED: $test"; fi
done
echo "$passed passed, $failed failed"
[ $failed = 0 ] || { cat "$log"; exit 1; }
