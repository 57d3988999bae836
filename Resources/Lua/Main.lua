-- Entry of the game's Lua side.
function Main()
    print("Lua Main")
end

-- Called by SceneMgr after each scene or level load.
function OnLevelWasLoaded(level)
    print("OnLevelWasLoaded " .. level)
end
