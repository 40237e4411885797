#!/usr/bin/env bash
# Builds XmlQuery, then runs it on XML files in a temporary folder.
cd "$(dirname "$0")/.." && dotnet build -nologo -v q || exit 1
xq=$PWD/bin/Debug/net10.0/XmlQuery
cd "$(mktemp -d)"
pass=0 fail=0
check() {
	if [ "$2" == "$3" ]; then pass=$((pass+1)); else fail=$((fail+1)); printf 'FAIL %s\nwant: %s\ngot:  %s\n' "$1" "$2" "$3"; fi
}
run() {
	printf '<r>\n\t<item>a</item>\n\t<item id="2">b</item>\n</r>\n' > a.xml
	out=$("$xq" "$@" 2>err; echo " $?") file=$(<a.xml)
}
doc=$'<r>\n\t<item>%s</item>\n\t<item id="%s">%s</item>\n</r>'
usage='usage: XmlQuery [options] -x xpath filepattern* 1'

run -x //item a.xml
check print $'<item>a</item>\n<item id="2">b</item>\n 0' "$out"
run -x //item -a id a.xml
check attr $'\n2\n 0' "$out"
run -x //item -u new a.xml
check update "$(printf "$doc" new 2 new)"$'\n\n 0' "$file$out"
run -x //item/@id -u 7 a.xml
check 'update attr node' "$(printf "$doc" a 7 b)" "$file"
run -x //item -a id -u 7 a.xml
check 'update attr' $'<r>\n\t<item id="7">a</item>\n\t<item id="7">b</item>\n</r>' "$file"
run -v -x //item -a id -u 7 a.xml
check verbose $'\n2\n 0' "$out"
printf '<r><item id="9"></item></r>' > b.xml
run -x //item -a id "$PWD/*.xml"
check pattern $'\n2\n9\n 0' "$out"
run a.xml
check 'no -x' "$usage" "$(head -1 err) ${out: -1}"
run -q -x //item a.xml
check 'unknown option' "$usage" "$(head -1 err) ${out: -1}"
run -x
check 'missing value' "$usage" "$(head -1 err) ${out: -1}"
run -x //item a.xml nope.xml
check 'missing file' "Error occured loading xml file 'nope.xml'. 1" "$(head -1 err) ${out: -1}"

echo "$pass passed, $fail failed"
[ $fail == 0 ]
