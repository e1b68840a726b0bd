namespace update.Crm.Services
{
	/// <summary>
	/// Provides the necessary behavior for building <see cref="EmailMessage" />s.
	/// </summary>
	public interface IEmailMessageBuilder
	{
		/// <summary>
		/// Gets or sets the options to use when building an <see cref="EmailMessage" />.
		/// </summary>
		/// <value>
		/// A <see cref="EmailMessageBuilderOptions" /> enumeration specifying the options to use when building an <see cref="EmailMessage" />. The default value is <see cref="EmailMessageBuilderOptions.None" />.
		/// </value>
		EmailMessageBuilderOptions Options { get; set; }

		/// <summary>
		/// Gets or sets the policy to use when building an <see cref="EmailMessage" />.
		/// </summary>
		/// <value>
		/// A <see cref="EmailPolicy" /> instance specifying the policy to use when building the <see cref="EmailMessage" />. The default value is derived from "Setup/System/System Settings/E-mail".
		/// </value>
		EmailPolicy Policy { get; set; }

		/// <summary>
		/// Builds the <see cref="EmailMessage" />.
		/// </summary>
		/// <returns>
		/// An <see cref="EmailMessage" />.
		/// </returns>
		EmailMessage Build();
	}
}
