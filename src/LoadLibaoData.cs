/// <summary>
/// 礼包数据
/// </summary>
public class LoadLibaoData : LoadTable
{
    protected override string Path { get { return "txt/Libao"; } }
}
