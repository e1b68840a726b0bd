/*
 * Adapts two static exception helpers to IExceptionExtensions. BasePage uses IsCorruptingState to
 * decide whether to rethrow an exception, and Feed writes an exception to a channel writer.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Extensions;
using update.Server.Web.Interfaces;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Server.Web.Wrappers
{
   [ExcludeFromCodeCoverage]
   class ExceptionExtensionsWrapper : IExceptionExtensions
   {
      public bool IsCorruptingState(Exception ex)
      {
         return update.Lib.Extensions.ExceptionExtensions.IsCorruptingState(ex);
      } // IsCorruptingState

      public void Feed(Exception ex, IChannelWriter writer, string localizedErrorMessage, string elementName)
      {
         update.Web.Base.Extensions.ExceptionExtensions.Feed(ex, writer, localizedErrorMessage, elementName);
      } // Feed
   } // class ExceptionExtensionsWrapper
} // namespace update.Server.Web.Wrappers
