public class TcpSendManager : SingleClass<TcpSendManager>
{
	public void Login(string name, string password)
	{
		// The username is sent twice, as the envelope Name and inside Login.
		TcpMsg tcp = new TcpMsg();
		Login login = new Login();
		login.username = name;
		login.password = password;
		tcp.Login = login;
		tcp.Name = name;
		//发送
		TcpManager.Instance.Send(tcp);
	}
}
