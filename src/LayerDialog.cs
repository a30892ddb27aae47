/// <summary>
/// 弹窗名 (show_dialog)
/// </summary>
public enum LayerDialog
{
    lack
}
