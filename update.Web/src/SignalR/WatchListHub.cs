/*
 * Tracks which SignalR connections belong to which user so notifications can be pushed to every
 * open connection of a user. Because SignalR builds a new hub instance for each call, all state
 * lives in two static dictionaries shared by every hub instance. OnConnected records a new
 * connection with the placeholder user id 0. SubscribeToNotifications then binds that connection
 * to a real user and adds it to the user's ConnectedUserDetails. OnDisconnected undoes both steps.
 * All three methods do nothing beyond the base behaviour unless the enterprise flag is set and the
 * plug-in container exists.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using Newtonsoft.Json;
using update.Lib.ComponentModel;

namespace update.Web.SignalR
{
   /// <summary>
   /// Per-user entry in the users map; only UserId and LastNotificationSent are serialized when it
   /// is sent to the client, while the connection list stays server-side.
   /// </summary>
   public class ConnectedUserDetails
   {
      public ConnectedUserDetails()
      {
         // Starts with an empty list so code that adds or removes connections on a fresh instance
         // never meets a null list.
         Connections = new List<string>();
      }

      [JsonProperty("userId")]
      public long UserId { get; set; }

      [JsonProperty("lastNotificationSent")]
      public DateTime? LastNotificationSent { get; set; }

      /// <summary>
      /// Excluded from JSON so the subscribed callback does not send the connection ids of the
      /// user's other sessions to the caller.
      /// </summary>
      [JsonIgnore]
      public List<string> Connections { get; set; }
   }

   [CLSCompliant(false)]
   public class WatchListHub : Hub
   {
      // connectionId, userId
      private static ConcurrentDictionary<string, long> connectionsMap = new ConcurrentDictionary<string, long>();

      // userId, list of connections
      private static ConcurrentDictionary<long, ConnectedUserDetails> usersMap = new ConcurrentDictionary<long, ConnectedUserDetails>();

      /// <summary>
      /// Exposes the same static dictionary rather than a snapshot, so readers see subscriptions
      /// and disconnections as they happen.
      /// </summary>
      public static ConcurrentDictionary<long, ConnectedUserDetails> UsersMap
      {
         get { return usersMap; }
      }

      public override Task OnConnected()
      {
         if (!Application.IsEnterpriseVersion)
            return base.OnConnected();

         if (NotificationsEnginePlugIn.Container != null)
         {
            // The lifetime scope is only used to resolve the logger and is disposed when the block
            // ends.
            using (var scope = NotificationsEnginePlugIn.Container.BeginLifetimeScope())
            {
               var logger = scope.Resolve<Belnevo.Infrastructure.Diagnostics.Logging.ILogger<WatchListHub>>();

               //registering connection to Connections Map when not connected (_disconnected case)
               connectionsMap.TryAdd(Context.ConnectionId, 0);
               // A connection is only tracked if the container was available at this point;
               // SubscribeToNotifications later ignores any connection that is missing from this
               // map.
               logger?.Debug("New connection {0} detected and registered to connections map", Context.ConnectionId);
            }
         }

         return base.OnConnected();
      }

      public override Task OnDisconnected(bool stopCalled)
      {
         if (!Application.IsEnterpriseVersion)
            return base.OnDisconnected(stopCalled);

         if (NotificationsEnginePlugIn.Container != null)
         {
            using (var scope = NotificationsEnginePlugIn.Container.BeginLifetimeScope())
            {
               var logger = scope.Resolve<Belnevo.Infrastructure.Diagnostics.Logging.ILogger<WatchListHub>>();

               //searching Map to delete connection
               long userId = 0;
               // A connection that never reached the map, for example because the container was
               // null when it connected, is skipped entirely.
               if (connectionsMap.TryGetValue(Context.ConnectionId, out userId))
               {
                  // A value of 0 is the placeholder from OnConnected and means the connection
                  // never subscribed, so there is no user list to clean up.
                  if (userId != 0)
                  {
                     ConnectedUserDetails connectedUserDetails = null;
                     if (usersMap.TryGetValue(userId, out connectedUserDetails))
                     {
                        // Removes only this connection. The user's entry stays in the users map,
                        // possibly with an empty list, and its notification timestamp is reset so
                        // the next notification cycle starts fresh.
                        connectedUserDetails.Connections.RemoveAll(s => s == Context.ConnectionId);
                        connectedUserDetails.LastNotificationSent = null;
                     }
                  }
                  connectionsMap.TryRemove(Context.ConnectionId, out userId);
                  logger?.Debug("Disconnection detected {0} and removed from connections map", Context.ConnectionId);
               }
            }
         }
         return base.OnDisconnected(stopCalled);
      }


      public void SubscribeToNotifications(long userId)
      {
         if (!Application.IsEnterpriseVersion)
            return;

         if (NotificationsEnginePlugIn.Container != null)
         {
            using (var scope = NotificationsEnginePlugIn.Container.BeginLifetimeScope())
            {
               var logger = scope.Resolve<Belnevo.Infrastructure.Diagnostics.Logging.ILogger<WatchListHub>>();

               long tempUserId = 0;
               // Subscribing requires a prior OnConnected registration; calls from unknown
               // connections are silently ignored.
               if (connectionsMap.TryGetValue(Context.ConnectionId, out tempUserId))
               {
                  // GetOrAdd returns the existing entry when the user is already known. The new
                  // instance built here is only stored for a first-time user.
                  var connectedUserDetails = usersMap.GetOrAdd(userId, new ConnectedUserDetails()
                  {
                     UserId = userId,
                     LastNotificationSent = null,
                     Connections = new List<string>()
                  });
                  // Overwrites the placeholder 0 with the real user id, which OnDisconnected later
                  // uses to find the user's list.
                  connectionsMap[Context.ConnectionId] = userId;
                  if (connectedUserDetails != null)
                  {
                     // Skipping duplicates keeps the list to one entry per connection when the
                     // client calls subscribe more than once.
                     if (!connectedUserDetails.Connections.Exists(c => c == Context.ConnectionId))
                     {
                        connectedUserDetails.Connections.Add(Context.ConnectionId);
                     }
                     logger?.Debug("User {0} with connection {1} successfully subscribed and added to connections map.", connectedUserDetails.UserId, Context.ConnectionId);
                     // Invokes the client-side subscribed handler with the serialized details,
                     // i.e. userId and lastNotificationSent.
                     Clients.Caller.subscribed(connectedUserDetails);
                  }
                  else
                  {
                     logger?.Warn("User {0} with connection {1} cannot be subscribed therefore not added to connections map.", userId, Context.ConnectionId);
                  }
               }
            }
         }
      }
   }
}
