#!/bin/bash
# The README's test command: starts the site with start.sh and uses each job over HTTP.
cd "$(dirname "$0")/src" || exit 1
rm -rf Image/{t,test}.png Image/downLoad.jpg UploadDocument/{t,RestUploaded}.txt UploadDocument/d.txt && mkdir UploadDocument/d.txt
bash ../start.sh & site=$!
u=http://localhost:23957 s=$u/RawService in='C:\Documents and Settings\Administrator\桌面\' pass=0 fail=0
for i in {1..60}; do curl -sf $s/ -o /dev/null && break; kill -0 $site && sleep 2 || break; done
check() { if eval "$2"; then ((pass++)); else ((fail++)); echo "FAIL: $1"; fi; }
press() {
    page=$(curl -s $u/Default.aspx)
    v() { grep -o "id=\"$1\" value=\"[^\"]*" <<<"$page" | cut -d'"' -f4; }
    curl -sf $u/Default.aspx -o /dev/null -d "$1=x" --data-urlencode "__VIEWSTATE=$(v __VIEWSTATE)" \
        --data-urlencode "__EVENTVALIDATION=$(v __EVENTVALIDATION)"
}
base64 -d <<<iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC >"${in}2011-11-18_165714.png"
printf 'Rest \xc9\xcf\xb4\xab\n' >"${in}Rest.txt"

check "1 hello" '[[ $(curl -s $s/) == *">Hello,Rest !</string>" ]]'
check "2 upload image" 'curl -sf --data-binary @"${in}2011-11-18_165714.png" $s/upload/t.png && grep -q PNG Image/t.png'
check "3 get image" 'cmp -s <(curl -s $s/t.png) Image/t.png && [[ $(curl -so /dev/null -w %{content_type} $s/t.png) == image/png ]]'
check "4 upload text" '[[ $(curl -s --data-binary @"${in}Rest.txt" $s/UploadFile/t.txt) == true ]] && cmp -s "${in}Rest.txt" UploadDocument/t.txt'
check "4 upload onto a folder" '[[ $(curl -s -d x $s/UploadFile/d.txt) == false ]]'
check "2, 4 file types" '[[ $(curl -s -w %{http_code} --data-binary @Image/t.png $s/{upload,UploadFile}/t.aspx) == 400400 ]]'
check "5 Button1" 'press Button1 && grep -q PNG Image/test.png'
check "6 Button2" 'press Button2 && cmp -s "${in}Rest.txt" UploadDocument/RestUploaded.txt'
check "7 Button3" 'press Button3 && press Button3 && cmp -s Image/test.png Image/downLoad.jpg'

kill $site; wait $site
echo "$pass passed, $fail failed"
((fail == 0))
