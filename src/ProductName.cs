/// <summary>
/// 商店金币包: the gold packs bought through billing (ProductItemUI.iabType, ProductConfig).
/// </summary>
public enum ProductName
{
    Gold1,
    Gold2,
    Gold3,
    Gold4,
    Gold5,
    Gold6
}
