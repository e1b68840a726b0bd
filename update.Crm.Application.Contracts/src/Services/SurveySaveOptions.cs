/*
 * Options for saving a survey: a finalize flag and a link record.
 */
using System;

namespace update.Crm.Contracts.Services {

  public class SurveySaveOptions {
    public Boolean Finalize { get; set; }
    public LinkRecordUid Link { get; set; }
  }
}
