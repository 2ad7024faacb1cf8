#!/bin/sh
# Stand-in for WinSCP's console program, for the one call 006 makes: "/keygen <key> /output=<file>" turns a private key
# into a PuTTY .ppk key file; Debian's puttygen (putty-tools) does it.
[ "$1" = "/keygen" ] || { echo "WinSCP.com stand-in: only /keygen" >&2; exit 1; }
exec puttygen "$2" -O private -o "${3#*=}"
