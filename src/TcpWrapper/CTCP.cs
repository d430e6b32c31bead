using System.Net.Sockets;
namespace TcpWrapper
{
	#region 事件定义
	/// <summary>
	/// Each event passes the TCPHelper that raised it, which is either the listener or one accepted
	/// client.
	/// </summary>
	public delegate void AsyncSocketConnectEventHandler(TCPHelper m_pHelper);
	public delegate void AsyncSocketAcceptEventHandler(TCPHelper m_pHelper);
	public delegate void AsyncSocketClosedEventHandler(TCPHelper m_pHelper);
	public delegate void AsyncSocketErrorEventHandler(TCPHelper m_pHelper);
    public delegate void AsyncDataAcceptedEventHandler(TCPHelper m_pHelper, byte[] m_pDatagram);
	public delegate void AsyncDataSendedEventHandler(TCPHelper m_pHelper,bool m_pIsSuccess);
	#endregion
}
