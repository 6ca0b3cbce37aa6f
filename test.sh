#!/usr/bin/env bash
# Builds every project and runs all tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build ASLClient.slnx
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/ASLClient.Tests/bin/Debug/net48/ASLClient.Tests.dll -parallel none -noappdomain
