namespace Obnevio.Base.Menu
{
    /// <summary>
    /// The kind of a menu: how its items are grouped (PopupSingle items act as one choice).
    /// </summary>
    public enum MenuItemCategory
    {
        Standard,
        Popup,
        PopupSingle,
        File,
        Edit,
        Layout
    }
}
