// Stand-in for UnityEngine.Ping (the network bar pings the server): it sends one ICMP echo through
// System.Net.NetworkInformation.Ping; isDone turns true when the answer or the failure is in, and
// time is the round trip in milliseconds, -1 when the host did not answer.
namespace UnityEngine
{
    public sealed partial class Ping
    {
        public bool isDone { get; private set; }
        public int time { get; private set; } = -1;
        public Ping(string address)
        {
            var ping = new System.Net.NetworkInformation.Ping();
            ping.SendPingAsync(address, 2000).ContinueWith(t =>
            {
                if (t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion && t.Result.Status == System.Net.NetworkInformation.IPStatus.Success)
                    time = (int)t.Result.RoundtripTime;
                isDone = true;
                ping.Dispose();
            });
        }
    }
}
