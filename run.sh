#!/usr/bin/env bash
# Starts the program: the QuestionEngine service stand-in with its seed data, then the device
# stand-in with the Tender app pointed at it; the service stops when the device quits.
#   DATA=folder          where the service's databases and the device's app data live (default ./data)
#   PORT=n               the service's port on 127.0.0.1 (default 5080)
#   SERVICE_DELAY=s      start the service s seconds after the device (first start without connection)
set -euo pipefail
cd "$(dirname "$0")"
data=$(realpath -m "${DATA:-data}")
port=${PORT:-5080}
mkdir -p "$data/device"
dotnet build stubs/QuestionEngineService/QuestionEngineService.csproj -nologo -v q >&2
dotnet build stubs/Device/Device.csproj -nologo -v q >&2
(sleep "${SERVICE_DELAY:-0}"
 exec dotnet stubs/QuestionEngineService/bin/Debug/net10.0/QuestionEngineService.dll --urls "http://127.0.0.1:$port" --data "$data/service" >&2) &
service=$!
trap 'kill $service 2>/dev/null; pkill -P $service 2>/dev/null || true' EXIT
if [ "${SERVICE_DELAY:-0}" = 0 ]; then
  for _ in $(seq 100); do (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.2; done
fi
HOME="$data/device" QUESTION_ENGINE_ADDRESS="http://127.0.0.1:$port/QuestionEngineService/QuestionEngineService.svc" \
  dotnet stubs/Device/bin/Debug/net10.0/Device.dll
