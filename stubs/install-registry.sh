#!/bin/sh
# Stand-in for the installer's registry values. Writes the HKLM "Software\pDoc Pro Client" key into
# Mono's registry ($MONO_REGISTRY_PATH, default /etc/mono/registry) with Setup Path = the build
# folder, links Software\Wow6432Node to Software as a 32-bit program on 64-bit Windows sees it, and
# makes the Winlogon key that Windows itself has. Each Name=Value argument adds or replaces a value.
# Usage: stubs/install-registry.sh [Name=Value ...]
set -e
here=$(cd "$(dirname "$0")" && pwd)
software="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software"
key="$software/pdoc pro client"
mkdir -p "$key" "$software/microsoft/windows nt/currentversion/winlogon"
ln -sfn . "$software/wow6432node"

set -- "Setup Path=$(dirname "$here")/build" "Display-Type=0" "InstallModeSelection=0" \
    "InstallDedicatedMode=0" "Version=1.0.0.0" "Copyright=Copyright © 2014 Contoso Labs Ltd." "$@"
esc() { printf '%s' "$1" | sed -e 's/&/\&amp;/g' -e 's/</\&lt;/g' -e 's/>/\&gt;/g' -e 's/"/\&quot;/g'; }
{
    echo "<values>"
    for pair in "$@"; do
        # A later value of the same name replaces the earlier one when Mono loads the key.
        printf '<value name="%s"\ntype="string">%s</value>\n' "$(esc "${pair%%=*}")" "$(esc "${pair#*=}")"
    done
    echo "</values>"
} > "$key/values.xml"
