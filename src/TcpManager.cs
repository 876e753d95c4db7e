using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Random = System.Random;

public class TcpManager : SingleClass<TcpManager>
{
	#region Tcp

	/// <summary>
	///     客户端接收
	/// </summary>
	private Socket _client;

	/// <summary>
	///     TCP并发处理
	/// </summary>
	private Thread _acceptServerMsg;

	#endregion
	/// <summary>
	/// The receive thread fills this queue and TcpBroadcastManager.Update drains it, each under a
	/// lock on the queue.
	/// </summary>
	private Queue<byte[]> execute_que=new Queue<byte[]>();

	public Queue<byte[]> Get_execute_que()
	{
		return execute_que;
	}
	/// <summary>
	///     连接服务器
	/// </summary>
	public bool StartUp()
	{
		//开启服务器连接
		try
		{
			_client = new Socket(AddressFamily.InterNetwork, SocketType.Stream,
				ProtocolType.Tcp);
			// Blocks the caller until connected or failed. On failure StartUp returns false and no
			// receive thread is started.
			_client.Connect(SocketDefine.ip, SocketDefine.tcpport);

			//异步线程开始接收服务器信息
			_acceptServerMsg = new Thread(AcceptServerMsg);
			_acceptServerMsg.Start();
			Debug.Log("TCP连接服务器成功！！！");
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
			return false;
		}
		return true;
	}
	/// <summary>
	/// 接收信息
	/// </summary>
	public void AcceptServerMsg()
	{
		// A single 64 KiB buffer is reused for every Receive. Each Receive call yields every whole
		// payload it completes; the bytes of a payload not yet whole move to the start of the
		// buffer and the next Receive appends to them.
		byte[] bytesFromServer = new byte[65536];
		int count = 0;

		// The loop ends when the server closes the connection, on an exception (logged), or when
		// Close aborts the thread.
		while (true)
		{
			try
			{
				int received = _client.Receive(bytesFromServer, count, bytesFromServer.Length - count, SocketFlags.None);
				if (received>0)
				{
					count += received;
					NetBufferReader reader = new NetBufferReader(bytesFromServer);
					while (reader.HasFrame(count))
					{
						byte[] bytes = reader.ReadBytes();
						if (bytes.Length>0)
						{
							lock (execute_que)
							{
								execute_que.Enqueue(bytes);
							}
						}
					}
					count -= reader.Position;
					Array.Copy(bytesFromServer, reader.Position, bytesFromServer, 0, count);
				}
				else
				{
					break;
				}
			}
			catch (System.Exception e)
			{
				Console.WriteLine(e.Message);
				break;
			}
		}
	}

	/// <summary>
	///     发送消息
	/// </summary>
	/// <param name="item"></param>
	public void Send(TcpMsg item)
	{
		try
		{
		        // The payload is wrapped by NetBufferWriter so the receiving side's
		        // NetBufferReader can pull it back out. Errors are logged and not rethrown, so the
		        // caller cannot detect a failed send.
		        byte[] bytes = SerializationUnit.ObjectToBytes(item);
                NetBufferWriter writer = new NetBufferWriter();
				writer.WriteBytes(bytes);
                byte[] writeBytes=writer.Finish();
				_client.Send(writeBytes);
		}
		catch (Exception e)
		{
			Console.WriteLine(e.Message);
		}
	}

	/// <summary>
	///     关闭
	/// </summary>
	public void Close()
	{
		// The socket is closed only if still connected, and the receive thread is aborted either
		// way.
		if (_client.Connected)
		{
			_client.Close();
		}
		_acceptServerMsg.Abort();
	}
}
