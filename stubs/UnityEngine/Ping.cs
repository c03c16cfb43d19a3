// Stand-in for UnityEngine.Ping (Unity engine): really pings the address (System.Net.NetworkInformation.Ping) when it is made, so the
// reply is there at the game's next frame whatever the machine's load; as in Unity, isDone only turns true when a reply came.

namespace UnityEngine
{
	public sealed class Ping
	{
		bool m_Done;

		public Ping(string address)
		{
			try
			{
				using (System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping())
				{
					System.Net.NetworkInformation.PingReply reply = ping.Send(address, 4000);
					if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
					{
						m_Done = true;
					}
				}
			}
			catch (System.Exception)
			{
			}
		}

		public bool isDone { get { return m_Done; } }
	}
}
