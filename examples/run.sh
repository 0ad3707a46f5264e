#!/usr/bin/env bash
# The README's run: builds, starts the FSW (port 5025) and SMW (port 5026) instrument stand-ins on loopback
# with their answers files, and runs a recipe (examples/recipe.txt unless one is given) with the host stand-in.
set -eu
cd "$(dirname "$0")/.."
dotnet build tests -nologo -v q
mono stubs/Instrument/bin/Debug/net48/Instrument.exe 5025 examples/fsw.txt &
fsw=$!
mono stubs/Instrument/bin/Debug/net48/Instrument.exe 5026 examples/smw.txt &
smw=$!
trap 'kill $fsw $smw' EXIT
sleep 2
mono stubs/QuickStep/bin/Debug/net48/QuickStep.exe src/bin/Debug/net48/B_NR_BS_TransmitterTests.dll "${1:-examples/recipe.txt}"
