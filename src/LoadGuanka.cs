/// <summary>
/// 关卡表格
/// </summary>
public class LoadGuanka : LoadTable
{
    protected override string Path { get { return "txt/Guanka"; } }
}
