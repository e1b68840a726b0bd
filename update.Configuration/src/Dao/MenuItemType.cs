/*
 * Numbers menu item kinds; ContextAction and Menubar reuse the values of Action and Context.
 */
namespace update.Configuration.Dao
{
    public enum MenuItemType
    {
        Application = 0,
        Context = 1,
        Action = 2,
        ApplicationAction = 3,
        ContextAction = 2,
        Menubar = 1
    }
}
