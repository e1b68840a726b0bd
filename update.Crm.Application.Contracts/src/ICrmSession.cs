namespace update.Crm.Contracts
{
  using update.Lib.Contracts;

  /// <summary>
  /// The Crm session of a user, owned by the <see cref="ICrmApplication"/>.
  /// </summary>
  public interface ICrmSession : IApplicationSession<ICrmApplication>
  {
  }
}
