#!/bin/sh
# Stand-in for the update server NotifyUpdate.checkUpdate asks (setting sUpdateURL).
# Serves www/ on 127.0.0.1:8765; sUpdateURL = http://127.0.0.1:8765/version.txt
# www/version.txt is "label version folder installerURL", split on single spaces
# (no comment and no line end there: they would break the parse).
cd "$(dirname "$0")/www" && exec python3 -m http.server 8765 --bind 127.0.0.1
