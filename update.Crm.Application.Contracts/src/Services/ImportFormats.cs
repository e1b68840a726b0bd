/*
 * Carries arrays of date format strings and time format strings for import.
 */
using System;

namespace update.Crm.Contracts.Services {

  public class ImportFormats {

    public String[] DateFormat { get; set; }
    public String[] TimeFormat { get; set; }

  }

}
