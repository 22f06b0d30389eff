#!/usr/bin/env bash
# Builds every part, the stand-ins, the examples and the tests, and lays out out/ as the program
# expects it: out/bin (binaries, the native stand-in, bin config), out/config, out/ResX(CN) and a
# copy of the sample work area in out/workarea.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build DataManager.sln -nologo -v:q -clp:ErrorsOnly
gcc -shared -fPIC -O2 -Wall -o out/bin/libEPDataImportExport.so stubs/EPDataImportExport/EPDataImportExport.c
cp -r runtime/. out/
rm -rf out/workarea
cp -r stubs/EPDataImportExport/workarea out/workarea
