/// <summary>
/// 怪物出怪表格
/// </summary>
public class LoadMonsterNum : LoadTable
{
    protected override string Path { get { return "txt/MonsterNum"; } }
}
