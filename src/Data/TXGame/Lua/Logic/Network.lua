-- The network module, in its plainest working form: the functions the C# side calls on Network.
Network = {}

-- NetworkManager.OnInit: the network layer is ready.
function Network.Start()
    print("Network.Start")
end

-- A socket message that is not 105 or 106: its key and its body (a ByteBuffer).
function Network.OnSocket(key, data)
    print("Network.OnSocket", key)
end
