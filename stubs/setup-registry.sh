#!/bin/sh
# Stands in for the Windows installers' registry entries, in Mono's file registry:
# R's HKLM\Software\R-core\R InstallPath points at stubs/R (its bin/Rscript.exe starts Debian's R).
R=$(cd "$(dirname "$0")/R" && pwd)
mkdir -p /etc/mono/registry/LocalMachine/software/r-core/r
printf '<values>\n<value name="InstallPath" type="string">%s</value>\n</values>\n' "$R" > /etc/mono/registry/LocalMachine/software/r-core/r/values.xml
