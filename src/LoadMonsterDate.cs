/// <summary>
/// 怪物属性表格
/// </summary>
public class LoadMonsterDate : LoadTable
{
    protected override string Path { get { return "txt/MonsterDate"; } }
}
