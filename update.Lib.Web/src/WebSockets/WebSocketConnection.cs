/*
 * Base class for one server-side WebSocket peer: the handler attaches the socket with Connect,
 * then calls the virtual callbacks as messages and state changes arrive, while subclasses send
 * text or binary frames back through it.
 */
using System;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace update.Lib.Web.WebSockets
{
  public abstract class WebSocketConnection
  {
    public void Connect( WebSocket webSocket )
    {
      Socket = webSocket;
    }

    public async Task SendMessageAsync( byte[] message )
    {
      await SendMessageAsync( message, WebSocketMessageType.Binary );
    }

    public async Task SendMessageAsync( string message )
    {
      await SendMessageAsync( System.Text.Encoding.UTF8.GetBytes( message ), WebSocketMessageType.Text );
    }

    public virtual void OnClosed()
    {
    }

    public virtual void OnError( Exception exception )
    {
    }

    public virtual void OnOpen()
    {
    }

    public virtual void OnConnecting()
    {
    }

    /// <summary>
    /// Only a client-initiated close gets a reply here, a normal closure with a fixed reason; the
    /// close call is started but not awaited.
    /// </summary>
    public virtual void OnClosing( bool isClientRequest, string message )
    {
      if ( isClientRequest )
      {
        Socket.CloseAsync( WebSocketCloseStatus.NormalClosure, "Bye!", CancellationToken.None );
      }
    }

    public virtual void OnMessageReceived( byte[] message )
    {
    }

    public virtual void OnMessageReceived( string message )
    {
    }

    protected WebSocket Socket
    {
      get; private set;
    }

    /// <summary>
    /// Socket is null until Connect runs; each payload goes out as one complete message, since
    /// endOfMessage is true.
    /// </summary>
    private async Task SendMessageAsync( byte[] message, WebSocketMessageType messageType )
    {
      await Socket.SendAsync( new ArraySegment<byte>( message ), messageType, true, CancellationToken.None );
    }
  }
}
