#!/usr/bin/env bash
# Builds the program and the stand-in game, installs the stand-in game into $GAME
# (default ~/StandInGame, with its save folder $GAME/save) and starts the program.
set -e
cd "$(dirname "$0")/.."
GAME=${GAME:-$HOME/StandInGame}
dotnet build stubs/game/Game.csproj -v q -nologo
dotnet build src/CampaignGenerator.csproj -v q -nologo
# The registry entry takes the display name that Settings.FindInstallLocation looks for.
name=$(sed -n 's/.*FindInstallLocation("\([^"]*\)").*/\1/p' src/Settings.cs | head -n 1)
mono stubs/game/bin/Debug/net48/GameStandIn.exe install "$GAME" "$name"
MONO_IOMAP=all exec mono src/bin/Debug/net48/CampaignGenerator.exe
