/// <summary>
/// 缺少的货币, sent as the target of a "lack" dialog.
/// </summary>
public enum DialogName
{
    Cash,
    Gold
}
