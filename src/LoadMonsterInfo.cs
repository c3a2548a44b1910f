/// <summary>
/// 怪物表格
/// </summary>
public class LoadMonsterInfo : LoadTable
{
    protected override string Path { get { return "txt/MonsterInfo"; } }
}
