/*
 * Helpers that look up the fields of a field control by function name, either to find one field or
 * to pick a function name not yet in use.
 */
using System;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Extensions;

namespace update.Mobile.Configuration {
  internal static class FieldControlExtensions {
    public static String BuildUniqueName(this FieldControl fieldControl, String baseName) {
      if(null == baseName) baseName = "f";

      var fieldInfos = fieldControl.GetFieldInfos(f => !String.IsNullOrEmpty(f.Function));
      var f2 = baseName;
      var f2No = 1;

      var enumerator = fieldInfos.GetEnumerator();
      while(enumerator.MoveNext()) {
        var fieldname = enumerator.Current.Function;
        if(String.CompareOrdinal(fieldname, f2) == 0) {
          // On a clash the counter is raised, placed before the base name and the scan restarts;
          // with functions "f" and "2f" the result is "3f". Functions made of the base name
          // followed by a number push the counter up to that number.
          f2 = String.Concat(++f2No, baseName);
          enumerator = fieldInfos.GetEnumerator();
        } else {
          int fieldNameNo;
          if(fieldname.StartsWith(baseName) && Int32.TryParse(fieldname.Substring(baseName.Length), out fieldNameNo)) {
            if(fieldNameNo > f2No) {
              f2No = fieldNameNo;
            }
          }
        }
      }

      return f2;
    }

    public static FieldInfo GetFieldByFunctionOrDefault(this FieldControl fieldControl, String function) {
      if(null == fieldControl) return null;
      return fieldControl.GetFieldInfos().FirstOrDefault(field => String.CompareOrdinal(field.Function, function) == 0);
    }
  }
}
