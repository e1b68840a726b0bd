using update.Web.Base.Channels;

namespace update.Configuration.Designer.Pages
{
    /// <summary>
    /// Содержит логику страницы редактирования пользовательских элементов и групп полей
    /// </summary>
    public partial class FieldControl : DesignerPage
    {
    }
}
