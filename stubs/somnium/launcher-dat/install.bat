@echo off
rem Stand-in for the installation's own installer script: it installs nothing.
echo This stands in for the installation's installer script. Nothing was installed.
