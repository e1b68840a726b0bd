/*
 * Table caption read request that adds an info area id and a FirstRows count to the base's caption
 * names and row limit.
 */
using system = System;
using update.Lib.Contracts.Web.Json;
using update.Crm.Contracts;

namespace update.Crm.Contracts.Services
{
  public class ReadTableCaptionsFavorites : ReadTableCaptionsBase
  {
    public string InfoAreaId { get; set; }

    public int FirstRows { get; set; }
  }
}
