/// <summary>
/// BUFF表格
/// </summary>
public class LoadBuff : LoadTable
{
    protected override string Path { get { return "txt/Buff"; } }
}
