/// <summary>
/// 角色表格
/// </summary>
public class LoadRloeData : LoadTable
{
    protected override string Path { get { return "txt/Role"; } }
}
