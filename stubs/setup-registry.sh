#!/bin/sh
# Keys the program reads, in Mono's file registry (run as root; key folders are lower case).
mkdir -p /etc/mono/registry/ClassesRoot/excel.application  # HKCR\Excel.Application, checked by CTenBerge.doExcelTemplate
