#!/usr/bin/env bash
# Starts the optimizer under Mono as root: optimize.sh [-a ASSEMBLY]... SWITCH
# Lays out the folders Optimizer.exe expects (see README), adds each -a ASSEMBLY to the application
# folder, installs the ngen.exe replacement and passes on the program's exit code. OPTIMIZER_BIN and
# NGEN_BIN name built output folders; unset, the projects' default outputs are used (built if missing).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
bin=${OPTIMIZER_BIN:-$here/bin/Debug/net48}
ngen=${NGEN_BIN:-$here/../stubs/ngen/bin/Debug/net48}
[ -f "$bin/Optimizer.exe" ] || dotnet build "$here/Optimizer.csproj" -v q -nologo >&2
[ -f "$ngen/ngen.exe" ] || dotnet build "$here/../stubs/ngen/ngen.csproj" -v q -nologo >&2
extra=()
while [ "${1:-}" = "-a" ]; do extra+=("$(realpath "$2")"); shift 2; done

app="/MiriRo/Calendar Xplorer"
rm -rf "$app" "$app\\"
mkdir -p "$app"
cp "$bin"/Optimizer.exe* "$bin"/*.dll ${extra[@]+"${extra[@]}"} "$app/"
ln -s "Calendar Xplorer" "$app\\"
tool=/Microsoft.NET/Framework/v1.1.4322
mkdir -p "$tool"
cp "$ngen"/ngen.exe* "$tool/"

cd "$app"
run=()
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a)
MONO_IOMAP=all ${run[@]+"${run[@]}"} mono Optimizer.exe "$@"
