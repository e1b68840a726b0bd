using update.Crm.Contracts.BusinessObjects;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Bietet Methoden für die Berechnung der Nutzungsgebühr an.
    /// </summary>
    public interface IChargeService
    {
        /// <summary>
        /// Gibt Informationen über die Nutzungsgebühr zum Business-Objekt zurück.
        /// </summary>
        /// <param name="bo">Business-Objekt</param>
        /// <returns>Nutzungsgebühr-Infos</returns>
        ChargeInfos GetCharges(IBusinessObject bo);
    }
}
