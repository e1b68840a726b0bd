/*
 * Plain data holder that pairs two record identifiers with a title, an optional Location, a map of
 * field values and a query string.
 */
using update.Lib.Contracts.Geolocation;
using System;
using System.Collections.Generic;

namespace update.Crm.Contracts.Geolocation
{
  public sealed class Address
  {
    public RecordUid Uid { get; set; }

    public RecordUid ForUid { get; set; }

    public String Title { get; set; }

    public Location? Location { get; set; }

    public IDictionary<String, String> FieldValues { get; set; }

    public String QueryString { get; set; }
  }
}
