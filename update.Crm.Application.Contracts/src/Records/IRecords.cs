/*
 * WCF service contract exposing a single operation, Prepare, which turns a record prepare request
 * into a response.
 */
namespace update.Crm.Contracts.Records
{
  using System.ServiceModel;

  [ServiceContract(Namespace = "http://schema.vendor.example/crm/services/operations")]
  public interface IRecords
  {
    [OperationContract]
    RecordPrepareResponse Prepare(RecordPrepareRequest request);
  }
}
