#!/bin/bash
# Stand-in for Windows' cmd.exe host program, for Tool.Resources on Linux: reads command lines
# from stdin and runs each one (a .exe through mono, anything else as it is) until a line "exit".
# The tool starts cmd.exe: reach this file on PATH under that name.
exec 2>&1
while IFS= read -r line; do
    line=${line%$'\r'}
    [ "$line" = exit ] && exit 0
    eval "set -- $line"
    [ $# -eq 0 ] && continue
    case "$1" in
        *.exe|*.EXE) mono "$@" ;;
        *) "$@" ;;
    esac
done
