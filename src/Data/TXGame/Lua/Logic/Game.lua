-- The Lua game's entry, in its plainest working form: the functions the C# side calls on Game.
Game = {}

-- Called once the resources are ready and Lua is running.
function Game.OnInitOK(isLogin, isOk, bRepaired)
    print("Game.OnInitOK", isLogin, isOk, bRepaired)
end

function Game.OnApplicationPause(pauseStatus)
    print("Game.OnApplicationPause", pauseStatus)
end

-- The Android back key.
function Game.OnApplicationBack()
    print("Game.OnApplicationBack")
end
