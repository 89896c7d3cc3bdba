namespace LuaFramework {
    /// <summary>
    /// 传输协议
    /// </summary>
    public class Protocal {
        /// <summary>
        /// These codes are plain ints compared by value, so each must stay unique.
        /// </summary>
        public const int Connect = 101;         //连接服务器
        public const int Exception = 102;       //异常掉线
        public const int Disconnect = 103;      //正常断线
        public const int OnMessage = 104;
		public const int JsonMessage = 105;     //Json消息	
        public const int ProtobuffMessage = 106;// protobuff消息
    }
}
