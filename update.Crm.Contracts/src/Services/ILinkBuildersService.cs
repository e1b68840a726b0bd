using update.Crm.Contracts.Links;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Dienst zur Bereitstellung von Instanzen des ILinkBuilder-Interfaces zur Erstellung von URIs.
	/// </summary>
	public interface ILinkBuildersService
	{
		/// <summary>
		/// Der Elterndienst dieses Dienstes.
		/// </summary>
		ILinkBuildersService Parent { get; set; }

		/// <summary>
		/// Liefert eine Instanz eines ILinkBuilder-ableitenden Datentyps des zugehörigen Links.
		/// </summary>
		/// <typeparam name="T">Typ des ILinkBuilder-ableitenden Datentyps.</typeparam>
		/// <param name="link">IBusiness-Object-Link zu den Metadaten eines Business-Objekt-Definitionssatzes.</param>
		/// <returns>Instanz eines ILinkBuilder-ableitenden Datentyps des zugehörigen Links.</returns>
		/// <remarks>
		/// <para>Der Typ T kann im Falle einer fehlenden Registrierung des passenden ILinkBuilder-ableitenden Datentyps mit den Methoden <see cref="M:RegisterLinkBuilder(System.String, ILinkBuilder)"/>, <see cref="M:RegisterLinkBuilder(System.String, System.String, ILinkBuilder)"/>
		/// auch durch <see cref="update.Crm.Contracts.Links.DefaultLinkBuilder"/> gefiltert werden.</para>
		/// </remarks>
		T Get<T>(IBusinessObjectLink link) where T : class, ILinkBuilder;

		/// <summary>
		/// Liefert eine Instanz eines ILinkBuilder-ableitenden Datentyps des zugehörigen Links oder null.
		/// </summary>
		/// <typeparam name="T">Typ des ILinkBuilder-ableitenden Datentyps.</typeparam>
		/// <param name="link">IBusinessObjectLink mit den Metadaten eines Business-Objekt-Definitionssatzes.</param>
		/// <returns>Instanz eines ILinkBuilder-ableitenden Datentyps oder null.</returns>
		/// <remarks>
		/// <para>Der Typ T kann im Falle einer fehlenden Registrierung des passenden ILinkBuilder-ableitenden Datentyps mit den Methoden <see cref="M:RegisterLinkBuilder(System.String, ILinkBuilder)"/>, <see cref="M:RegisterLinkBuilder(System.String, System.String, ILinkBuilder)"/>
		/// auch durch <see cref="update.Crm.Contracts.Links.DefaultLinkBuilder"/> gefiltert werden.</para>
		/// </remarks>
		T TryGet<T>(IBusinessObjectLink link) where T : class, ILinkBuilder;

		/// <summary>
		/// Registriert einen generischen durch einen Namen identifizierten ILinkBuilder.
		/// </summary>
		/// <param name="linkName">Identifizierender Name eines ILinkBuilder</param>
		/// <param name="linkBuilder">Instanz zur Registrierung</param>
		void RegisterLinkBuilder(string linkName, ILinkBuilder linkBuilder);

		/// <summary>
		/// Registriert einen durch einen Namen und eine Infobereichs-Id identifizierten ILinkBuilder.
		/// </summary>
		/// <param name="linkName">Identifizierender Name eines ILinkBuilder</param>
		/// <param name="infoAreaId">Identifizierender Infobereichs-Name</param>
		/// <param name="linkBuilder">Instanz zur Registrierung.</param>
		void RegisterLinkBuilder(string linkName, string infoAreaId, ILinkBuilder linkBuilder);

		/// <summary>
		/// Deregistriert einen generischen durch einen Namen identifizierten ILinkBuilder.
		/// </summary>
		/// <param name="linkName">Identifizierender Name eines ILinkBuilder</param>
		void UnregisterLinkBuilder(string linkName);

		/// <summary>
		/// Deregistriert einen durch einen Namen und eine Infobereichs-Id identifizierten ILinkBuilder.
		/// </summary>
		/// <param name="linkName">Identifizierender Name eines ILinkBuilder</param>
		/// <param name="infoAreaId">Identifizierender Infobereichs-Name</param>
		void UnregisterLinkBuilder(string linkName, string infoAreaId);
	}
}
