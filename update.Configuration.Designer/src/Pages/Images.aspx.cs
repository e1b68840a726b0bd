namespace update.Configuration.Designer.Pages {
  public partial class Images : DesignerPage {
    // no code required, everything is done in the template
  }
}
