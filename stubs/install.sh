#!/usr/bin/env bash
# Stand-in for the installers of the application, the scanner driver, the OCR engine and
# .NET Framework 4: records in Mono's registry ($MONO_REGISTRY_PATH) what each of them records
# and MDUtilities reads. Their InstallPath is the folder given (default: ./install), made here.
set -e
folder=$(realpath -m "${1:-install}")
mkdir -p "$folder"
csharp -e "
var machine = Microsoft.Win32.Registry.LocalMachine;
var key = machine.CreateSubKey(@\"Software\Torviza\MiBio Fluo\");
key.SetValue(\"InstallPath\", \"$folder\"); key.Close();
key = machine.CreateSubKey(@\"Software\Torviza\ScanWizard Bio\");
key.SetValue(\"InstallPath\", \"$folder\"); key.Close();
key = machine.CreateSubKey(@\"Software\Torviza\ABBYY FineReader Engine V11 for Torviza\");
key.SetValue(\"InstallPath\", \"$folder\"); key.SetValue(\"Version\", \"11.10.00\"); key.Close();
key = machine.CreateSubKey(@\"Software\Microsoft\Net Framework Setup\NDP\v4\Full\");
key.SetValue(\"Install\", 1); key.Close();
"
echo "Recorded the installers' keys under ${MONO_REGISTRY_PATH:-/etc/mono/registry}; InstallPath: $folder"
