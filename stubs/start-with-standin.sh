#!/bin/sh
# Starts the drive stand-in (stubs/drive_standin.py, not a real drive) on /dev/ttyUSB0 and the
# configurator under Mono with the pty shim, on $DISPLAY, or on a virtual screen :99 when there
# is none (look at it with: DISPLAY=:99 import -window root shot.png). Stopping the program
# stops the stand-in. Arguments go to the program (AMP for the AMP branding).
set -e
cd "$(dirname "$0")/.."
dotnet build -v q -nologo ELLATRO.BLDConfigurator.AppMain
gcc -shared -fPIC -o stubs/libptyshim.so stubs/ptyshim.c -ldl
python3 stubs/drive_standin.py /dev/ttyUSB0 --baud "${DRIVE_BAUD:-19200}" &
trap 'kill $!' EXIT
sleep 1
run="mono ELLATRO.BLDConfigurator.AppMain/bin/Debug/net48/ELLATRO.BLDConfigurator.exe"
if [ -n "$DISPLAY" ]; then
    LD_PRELOAD="$PWD/stubs/libptyshim.so" $run "$@"
else
    LD_PRELOAD="$PWD/stubs/libptyshim.so" xvfb-run -n 99 -s "-screen 0 1280x1024x24" $run "$@"
fi
