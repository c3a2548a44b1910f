/// <summary>
/// 技能表格
/// </summary>
public class LoadSkillDate : LoadTable
{
    protected override string Path { get { return "txt/Skill"; } }
}
