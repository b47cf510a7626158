/*
 * Stand-in for the VoiceLink library (a voice channel over a multicast group; an audio device, not
 * on NuGet). This plain stand-in opens no sound device and sends no audio: it keeps the group's
 * address and port and whether the link is running, so the caller's start and stop can run.
 */
using System.Net;

namespace VoiceLink
{
    public class VoiceLink
    {
        private readonly IPEndPoint group;
        private bool running;

        public VoiceLink(string ip, int port)
        {
            group = new IPEndPoint(IPAddress.Parse(ip), port);
        }

        public void Start()
        {
            running = true;
        }

        public void Stop()
        {
            running = false;
        }
    }
}
