/// <summary>
/// 事件名: the events sent or heard as GameEventType.X.ToString().
/// </summary>
public enum GameEventType
{
    car_info_tips,
    carport_show,
    effect_sound,
    engine_sound,
    gold_change,
    item_gold_add,
    loginResult,
    mode_show,
    money_change,
    oilMode_world_data,
    oil_change,
    recovery_hp,
    show_dialog,
    show_store,
    stage_hide,
    stage_show,
    stage_unlock,
    store_buy_success
}
