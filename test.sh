#!/usr/bin/env bash
# Builds the site.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build lib/Valid49.csproj -nologo -v q
