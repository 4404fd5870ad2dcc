#!/usr/bin/env bash
# Installs what a new machine lacks, builds every project and runs the tests.
set -euo pipefail
cd "$(dirname "$0")"
dpkg -s mono-complete xvfb libgdiplus >/dev/null 2>&1 || {
  apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb libgdiplus; }
export MONO_IOMAP=all
dotnet build ALBEZO.slnx
MONO_REGISTRY_PATH="$(mktemp -d)" XDG_DATA_HOME="$(mktemp -d)" xvfb-run -a dotnet test tests/ALBEZO.Tests.csproj --no-build
