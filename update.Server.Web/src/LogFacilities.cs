using update.Lib.Logging;

namespace update.Server.Web
{
   /// <summary>
   /// Provides all logging facilities of the <b>update.Server.Web</b> assembly, used as an input
   /// to logging methods.
   /// </summary>
   public static class LogFacilities
   {
      /// <summary>
      /// Defines the default log facility.
      /// </summary>
      public static readonly LogFacility Default = new LogFacility("Server.Web");
   } // class LogFacilities
} // namespace update.Server.Web
