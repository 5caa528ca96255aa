#!/usr/bin/env bash
# Builds everything and runs all tests under Mono and Xvfb; prints "N passed, N failed" last.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! ldconfig -p | grep -q libgdiplus; then
  apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel xvfb libgdiplus
fi
dotnet build tests/Tests.csproj -c Release -nologo -v q
dotnet build Jalvono.MAX.AXE.XBRLParser/example/Example.csproj -c Release -nologo -v q
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
out=tests/bin/Release/net48
rm -f "$out/results.xml"
set +e
(cd "$out" && MONO_IOMAP=all xvfb-run -a mono "$runner" RallaTec.Tests.dll -noshadow -parallel none -xml results.xml)
rc=$?
set -e
python3 - "$out/results.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    a = ET.parse(sys.argv[1]).getroot().find('assembly')
    print('%s passed, %s failed' % (a.get('passed'), int(a.get('failed')) + int(a.get('errors', '0'))))
except Exception:
    print('0 passed, 1 failed')
PY
exit $rc
