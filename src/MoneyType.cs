/// <summary>
/// 货币种类: Dollar is cash (PlayerModel.money), Gold is gold (PlayerModel.gold); Money names the
/// store's cash page (ProductUI).
/// </summary>
public enum MoneyType
{
    Dollar,     //钞票
    Gold,       //金币
    Money       //商店钞票页
}
