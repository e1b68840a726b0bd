/*
 * A hosting environment that adds nothing beyond holding startup parameters.
 */
namespace update.Lib.ComponentModel
{
  public class DefaultHostingEnvironment : HostingEnvironmentBase
  {
    public string[] StartParameters { get; set; }
  }
}
