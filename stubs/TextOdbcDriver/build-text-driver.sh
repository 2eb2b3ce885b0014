#!/bin/bash
# Builds the stand-in for the Microsoft Text Driver (text_odbc_driver.c) into DIR/libtextodbc.so with gcc (Debian
# packages libsqliteodbc, libsqlite3-dev, unixodbc-dev), unless it is there already and newer, and registers it with
# unixODBC under the name the Text/CSV provider looks for ("Microsoft Text Driver (*.txt; *.csv)") in the
# odbcinst.ini of $ODBCSYSINI (default /etc).
#   build-text-driver.sh DIR     exit status 0 when the driver is built and registered
here="$(cd "$(dirname "$0")" && pwd)"
dir="$1"
odbc=/usr/lib/x86_64-linux-gnu/odbc
mkdir -p "$dir" || exit 1
if ! [ "$dir/libtextodbc.so" -nt "$here/text_odbc_driver.c" ]; then
  gcc -shared -fPIC -O2 -o "$dir/libtextodbc.so" "$here/text_odbc_driver.c" \
    -Wl,--no-as-needed -L"$odbc" -l:libsqlite3odbc.so -Wl,-rpath,"$odbc" -lsqlite3 -ldl || exit 1
fi
printf '[Microsoft Text Driver (*.txt; *.csv)]\nDescription=Text files (stand-in over the SQLite ODBC driver)\nDriver=%s\n' \
  "$dir/libtextodbc.so" > "$dir/text-driver.ini"
odbcinst -i -d -f "$dir/text-driver.ini" > /dev/null
