namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  using System;

  using update.Crm.Contracts.CampaignManagement.Lyris.Responses;
  using update.Crm.Contracts.Services;

  /// <summary>
  /// defines a task that consists of a lambda and a raw request
  /// </summary>
  /// <typeparam name="TResponse">a Lyris response</typeparam>
  public class LyrisTask<TResponse>
      where TResponse : LyrisResponseBase, new()
  {
    /// <summary>
    /// the actual request
    /// </summary>
    public string Request { get; set; }
    /// <summary>
    /// the callable task
    /// </summary>
    public virtual Func<ILyrisAPIService, TResponse> Func { get; set; }
  }
}
