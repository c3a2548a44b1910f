/// <summary>
/// 等级表格
/// </summary>
public class LoadPlayer_EXP : LoadTable
{
    protected override string Path { get { return "txt/Player_exp"; } }
}
