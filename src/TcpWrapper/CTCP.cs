/*
 * Wraps a TCP socket as an event-driven listener or as one accepted connection, using Socket's
 * Begin/End calls. The public constructor makes a listener, which AsyncOpen binds and sets
 * accepting. Each accepted socket becomes a client helper linked back to its listener and kept in
 * its client list under a lock. A client loops on receive, raising one data event per chunk, and
 * closes itself on an empty read or an error. Callbacks and events run on socket callback threads.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
namespace TcpWrapper
{
	#region 事件定义
	public delegate void AsyncSocketConnectEventHandler(TCPHelper m_pHelper);
	public delegate void AsyncSocketAcceptEventHandler(TCPHelper m_pHelper);
	public delegate void AsyncSocketClosedEventHandler(TCPHelper m_pHelper);
	public delegate void AsyncSocketErrorEventHandler(TCPHelper m_pHelper);
    public delegate void AsyncDataAcceptedEventHandler(TCPHelper m_pHelper, byte[] m_pDatagram);
	public delegate void AsyncDataSendedEventHandler(TCPHelper m_pHelper,bool m_pIsSuccess);
	#endregion
	/// <summary>
	/// Asynchronous TCP socket: either the listener (IsServer) or one client that it accepted.
	/// </summary>
	public class TCPHelper
	{
		public Socket socket;
		public bool IsServer;
		public event AsyncSocketAcceptEventHandler AsyncSocketAcceptEvent;
		public event AsyncSocketClosedEventHandler AsyncSocketClosedEvent;
		public event AsyncDataAcceptedEventHandler AsyncDataAcceptedEvent;
		public event AsyncDataSendedEventHandler AsyncDataSendedEvent;

		private string m_strHost;
		private int m_iPort;
		private int m_iBacklog;
		/// <summary>
		/// 0 while open and 1 once AsyncClose starts; swapped atomically so the close work runs
		/// only once.
		/// </summary>
		private int m_iClosed = 0;
		/// <summary>
		/// Each connection has its own buffer, so one data event carries at most 4096 bytes.
		/// </summary>
		private byte[] m_pBuffer = new byte[4096];
		private TCPHelper m_pServer = null;
		private List<TCPHelper> m_pClients = new List<TCPHelper>();

		public TCPHelper(string host, int port, bool isServer, int backlog)
		{
			m_strHost = host;
			m_iPort = port;
			IsServer = isServer;
			m_iBacklog = backlog;
			socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		}

		/// <summary>
		/// Client helpers keep IsServer false and have no host, port or backlog.
		/// </summary>
		private TCPHelper(TCPHelper pServer, Socket pSocket)
		{
			m_pServer = pServer;
			socket = pSocket;
		}

		/// <summary>
		/// Binds host:port, listens and starts accepting. Throws when the host does not parse or
		/// the port is taken.
		/// </summary>
		public void AsyncOpen()
		{
			socket.Bind(new IPEndPoint(IPAddress.Parse(m_strHost), m_iPort));
			socket.Listen(m_iBacklog);
			socket.BeginAccept(new AsyncCallback(OnAccept), null);
		}

		private void OnAccept(IAsyncResult ar)
		{
			TCPHelper pClient;
			try
			{
				pClient = new TCPHelper(this, socket.EndAccept(ar));
				// Re-armed before the handlers run so new connections keep being accepted. Once
				// the listener socket is closed, EndAccept throws and the loop ends here.
				socket.BeginAccept(new AsyncCallback(OnAccept), null);
			}
			catch (Exception)
			{
				return;
			}
			lock (m_pClients)
			{
				m_pClients.Add(pClient);
			}
			// The handler attaches the client's data and close events, so receiving starts after it.
			if (AsyncSocketAcceptEvent != null)
			{
				AsyncSocketAcceptEvent(pClient);
			}
			pClient.BeginReceive();
		}

		private void BeginReceive()
		{
			try
			{
				socket.BeginReceive(m_pBuffer, 0, m_pBuffer.Length, SocketFlags.None, new AsyncCallback(OnReceive), null);
			}
			catch (Exception)
			{
				AsyncClose();
			}
		}

		private void OnReceive(IAsyncResult ar)
		{
			int count;
			try
			{
				count = socket.EndReceive(ar);
			}
			catch (Exception)
			{
				count = 0;
			}
			// A count of zero means the peer closed the connection, and receive errors are mapped
			// to zero as well.
			if (count <= 0)
			{
				AsyncClose();
				return;
			}
			byte[] data = new byte[count];
			// The bytes are copied because m_pBuffer is reused by the next receive, posted below.
			Array.Copy(m_pBuffer, data, count);
			if (AsyncDataAcceptedEvent != null)
			{
				AsyncDataAcceptedEvent(this, data);
			}
			BeginReceive();
		}

		public bool AsyncSend(byte[] data)
		{
			try
			{
				socket.BeginSend(data, 0, data.Length, SocketFlags.None, new AsyncCallback(OnSend), null);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private void OnSend(IAsyncResult ar)
		{
			bool bSuccess;
			try
			{
				socket.EndSend(ar);
				bSuccess = true;
			}
			catch (Exception)
			{
				bSuccess = false;
			}
			if (AsyncDataSendedEvent != null)
			{
				AsyncDataSendedEvent(this, bSuccess);
			}
		}

		/// <summary>
		/// Closes once. A listener stops accepting and closes its clients first; a client raises
		/// its closed event while its RemoteEndPoint can still be read.
		/// </summary>
		public void AsyncClose()
		{
			if (Interlocked.Exchange(ref m_iClosed, 1) == 1)
			{
				return;
			}
			if (IsServer)
			{
				socket.Close();
				List<TCPHelper> pClients;
				lock (m_pClients)
				{
					// Works on a copy because each client's AsyncClose removes itself from
					// m_pClients under the same lock.
					pClients = new List<TCPHelper>(m_pClients);
				}
				foreach (TCPHelper pClient in pClients)
				{
					pClient.AsyncClose();
				}
			}
			if (AsyncSocketClosedEvent != null)
			{
				AsyncSocketClosedEvent(this);
			}
			if (m_pServer != null)
			{
				lock (m_pServer.m_pClients)
				{
					m_pServer.m_pClients.Remove(this);
				}
			}
			socket.Close();
		}
	}
}
