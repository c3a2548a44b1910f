/// <summary>
/// 道具数据表
/// </summary>
public class LoadItemInfo : LoadTable
{
    protected override string Path { get { return "txt/Item"; } }
}
