#!/usr/bin/env bash
# Builds the program and its tests, then runs every test under Xvfb with the xunit console
# runner on Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/MechanismKinematics.Tests.csproj -c Release
packages="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')"
# -noappdomain: OpenTK names its X11 window after the entry assembly, which a test domain lacks.
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
    tests/bin/Release/net48/MechanismKinematics.Tests.dll -noappdomain
