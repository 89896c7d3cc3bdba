/// <summary>
/// 用来存储代码中所使用的UI对象对应的UI节点路径信息.
/// </summary>
public class UIObjInfo
{
    //UI对象在Prefab中所对应的节点路径,从根节点开始计算(不包括根节点)
    public string stUIObjPath;
    //对应的类字段名称.
    public string stFieldName;
    //类型名称,比如Text,Button,NGUITiledSprite,NGUIButton等
    public string stUIObjType;
    //当前UI节点所属的根节点
    public string stRootUIObjName;
}
