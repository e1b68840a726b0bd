/*
 * Accepts ASP.NET WebSocket upgrades and pumps each socket into a WebSocketConnection that the
 * subclass creates per request. Plain HTTP requests get 400. The async loop attaches the socket,
 * reports its initial state, then repeatedly reassembles one message from fragments, dispatches it
 * as text, binary or close, and reports state changes. Exceptions raised while reading,
 * dispatching or reporting go to the connection's OnError.
 */
using System;
using System.Globalization;
using System.Net.WebSockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.SessionState;
using System.Web.WebSockets;

namespace update.Lib.Web.WebSockets
{
  public abstract class WebSocketsHttpHandler : IHttpHandler,
                                                IRequiresSessionState
  {
    public virtual void ProcessRequest( HttpContext context )
    {
      if ( context.IsWebSocketRequest )
      {
        WebSocketConnection connection = CreateConnection( context );

        context.AcceptWebSocketRequest(
                webSocketContext =>
                  OnAcceptWebSocketRequest(
                      webSocketContext,
                      connection
                  ),
                AcceptOptions
            );
      }
      else
      {
        context.Response.StatusCode = 400;
      }
    }

    protected abstract WebSocketConnection CreateConnection( HttpContext context );

    protected virtual AspNetWebSocketOptions AcceptOptions => _acceptOptions;

    /// <summary>
    /// Reuse fits because per-request state lives in the connection and the async loop, not in the
    /// handler.
    /// </summary>
    public virtual bool IsReusable => true;

    private static async Task OnAcceptWebSocketRequest(
        WebSocketContext context,
        WebSocketConnection connection
        )
    {
      WebSocket socket = context.WebSocket;
      // state holds the last state reported to the connection, so callbacks fire only when it
      // changes.
      var state = WebSocketState.None;

      connection.Connect( context.WebSocket );

      try
      {
        state = socket.State;
        UpdateConnectionState( state, connection );
      }
      catch ( Exception e )
      {
        connection.OnError( e );
      }

      // The loop stops when the state reaches Closed, when a first receive throws, or when a
      // message is too big; other exceptions are reported and reading continues.
      while ( ( socket != null ) &&
              ( socket.State != WebSocketState.Closed ) )
      {
        // A fresh 2048-byte buffer is allocated for each message, so a grown buffer is not kept
        // for the next one.
        var buffer = new byte[2048];
        // An exception on this first receive is reported to OnError and ends the loop.
        WebSocketReceiveResult firstResult;

        try
        {
          firstResult = await socket.ReceiveAsync( new ArraySegment<byte>( buffer ), System.Threading.CancellationToken.None );
        }
        catch ( Exception e )
        {
          connection.OnError( e );
          break;
        }

        WebSocketReceiveResult result = firstResult;

        try
        {
          int count = result.Count;

          // Fragments are gathered until EndOfMessage; the buffer doubles whenever it fills (2048,
          // 4096, 8192...).
          while ( !result.EndOfMessage )
          {
            const int MaximumMessageSize = 100 * 1024;

            // The limit is tested before each further fragment is read: once 102400 bytes have
            // arrived without end of message, the socket is closed as MessageTooBig and the
            // handler returns without dispatching.
            if ( count >= MaximumMessageSize )
            {
              string closeMessage =
                  string.Format(
                      CultureInfo.InvariantCulture,
                      "Maximum message size ({0} bytes) exceeded.",
                      MaximumMessageSize
                  );

              await socket.CloseAsync( WebSocketCloseStatus.MessageTooBig, closeMessage, System.Threading.CancellationToken.None );

              return;
            }

            // Example: after a first 2048-byte frame, count equals the buffer length, so newSize
            // is 4096 and the bytes are copied over; after a 1000-byte frame, the same buffer
            // keeps filling from offset 1000.
            int newSize = ( count < buffer.Length ) ? buffer.Length : ( buffer.Length ) * 2;

            if ( newSize != buffer.Length )
            {
              var newBuffer = new byte[newSize];

              Array.Copy( buffer, 0, newBuffer, 0, count );

              buffer = newBuffer;
            }

            WebSocketReceiveResult nextResult = await socket.ReceiveAsync( new ArraySegment<byte>( buffer, count, newSize - count ), System.Threading.CancellationToken.None );
            result = nextResult;

            count += result.Count;
          }

          // Text is decoded as UTF-8 from the assembled bytes; binary is copied into an array
          // sized exactly to count, leaving out the spare buffer tail.
          switch ( result.MessageType )
          {
            case WebSocketMessageType.Text:

              string responseString = Encoding.UTF8.GetString( buffer, 0, count );

              connection.OnMessageReceived( responseString );
              break;

            case WebSocketMessageType.Binary:

              var binaryMessage = new byte[count];

              Array.Copy( buffer, 0, binaryMessage, 0, count );

              connection.OnMessageReceived( binaryMessage );
              break;

            case WebSocketMessageType.Close:

              connection.OnClosing( true, null );
              break;
          }

          WebSocketState newState = socket.State;

          if ( newState != state )
          {
            state = newState;
            UpdateConnectionState( state, connection );
          }
        }
        catch ( Exception e )
        {
          connection.OnError( e );
        }
      }
    }

    /// <summary>
    /// Maps socket states to connection callbacks; None and Aborted match no case and call nothing.
    /// </summary>
    private static void UpdateConnectionState( WebSocketState state, WebSocketConnection connection )
    {
      switch ( state )
      {
        case WebSocketState.Connecting:

          connection.OnConnecting();
          break;

        case WebSocketState.Open:

          connection.OnOpen();
          break;

        case WebSocketState.CloseSent:

          connection.OnClosing( false, null );
          break;

        case WebSocketState.CloseReceived:

          connection.OnClosing( true, null );
          break;

        case WebSocketState.Closed:

          connection.OnClosed();
          break;
      }
    }

    /// <summary>
    /// Shared by every handler unless AcceptOptions is overridden: cross-origin upgrades are
    /// refused, and the handshake answers with the wamp.2.json subprotocol.
    /// </summary>
    private static readonly AspNetWebSocketOptions _acceptOptions =
        new AspNetWebSocketOptions
        {
          RequireSameOrigin = true,
          SubProtocol = "wamp.2.json"
        };
  }
}
