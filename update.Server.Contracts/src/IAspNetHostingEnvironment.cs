namespace update.Server.Contracts
{
    using System;

    using update.Lib.Contracts.Hosting;

    /// <summary>
    /// The ASP.NET hosting environment.
    /// </summary>
    public interface IAspNetHostingEnvironment : IHostingEnvironment
    {
        /// <summary>
        /// The request.
        /// </summary>
        event EventHandler Request;

        /// <summary>
        /// The post request.
        /// </summary>
        event EventHandler PostRequest;

        /// <summary>
        /// Abandon session.
        /// </summary>
        /// <param name="abandon">
        /// True to abandon session, otherwise false.
        /// </param>
        void AbandonSession(bool abandon = true);
    }
}
