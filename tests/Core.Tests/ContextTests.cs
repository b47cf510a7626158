/*
 * Tests the context client against an in-process ScapServer and a Zipper round trip. The
 * constructor seeds a location entity with a room item and a calendar entity with a next item. It
 * then points the SCAP settings at the server's port and builds a ContextController. The tests use
 * that controller's Provider for queries, item updates, subscriptions and notifications, and its
 * LocationEvent and CalendarEvent for the results.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using ContextServer;
using Core.solmeren.context;
using Core.solmeren.utilities;
using Xunit;
using Settings = Core.Properties.Settings;

namespace Core.Tests
{
    /// <summary>
    /// Context awareness over SCAP (ContextController and JCAFProxy against the stand-in context server
    /// on 127.0.0.1, found through the settings SCAP_Host and SCAP_Port) and zipping an activity folder.
    /// </summary>
    public class ContextTests : IDisposable
    {
        private readonly ScapServer server = new ScapServer();
        private readonly ContextController controller;

        public ContextTests()
        {
            // Port 0 lets the OS choose; server.Port reports it for the SCAP_Port setting.
            server.Start(0);
            server.Put("anne", "location");
            server.SetItem("anne", "room", "2.01");
            server.Put("anne-calendar", "calendar");
            server.SetItem("anne-calendar", "next", "review 10:00");
            Settings.Default.SCAP_Host = "127.0.0.1";
            Settings.Default.SCAP_Port = server.Port;
            // The controller is built only after both SCAP settings point at this server.
            controller = new ContextController();
        }

        public void Dispose()
        {
            server.Stop();
        }

        [Fact]
        public void QueriesReturnWhatTheServerHolds()
        {
            var provider = controller.Provider;

            // The ids are sorted, so the check does not depend on the order the server lists them
            // in.
            Assert.Equal(new[] { "anne", "anne-calendar" }, provider.getAllEntities().Select(e => e.Id).OrderBy(id => id));
            Assert.Equal(new[] { "anne", "anne-calendar" }, provider.getAllEntitiesByIds().OrderBy(id => id));
            Assert.Equal("anne-calendar", provider.getAllEntitiesByType("calendar").Single().Id);
            Assert.Equal("2.01", provider.getEntity("anne").getItem("room"));
            // An unknown entity gives null here. By contrast, GET_ITEM on an unknown entity
            // throws, as the error test shows.
            Assert.Null(provider.getEntity("bob"));

            // SET_ITEM returns the stored value, and a GET_ITEM right after must return the same
            // value.
            Assert.Equal("3.14", provider.callMethod(ContextService.PublicMethod.SET_ITEM, "anne", "room", "3.14"));
            Assert.Equal("3.14", provider.callMethod(ContextService.PublicMethod.GET_ITEM, "anne", "room"));
        }

        [Fact]
        public void SubscribedChangesReachTheLocationAndCalendarSubscribers()
        {
            var location = new ManualResetEvent(false);
            var calendar = new ManualResetEvent(false);
            IContextEntity moved = null;
            string named = null;
            controller.LocationEvent += (e, entity) => { moved = entity; location.Set(); };
            controller.CalendarEvent += (e, entity) => calendar.Set();
            // The calendar subscription passes no callback, yet it must still raise CalendarEvent.
            controller.Provider.subscribe("anne", (name, value) => named = name);
            controller.Provider.subscribe("anne-calendar", null);

            controller.Provider.callMethod(ContextService.PublicMethod.SET_ITEM, "anne", "room", "3.14");
            Assert.True(location.WaitOne(5000));
            Assert.Equal("3.14", moved.getItem("room"));
            Assert.Equal("location", named);
            // A location change must not raise the calendar event; 200 ms is allowed for it to
            // arrive.
            Assert.False(calendar.WaitOne(200));

            // notify raises the calendar event without changing any item.
            controller.Provider.notify("anne-calendar");
            Assert.True(calendar.WaitOne(5000));

            location.Reset();
            // After unsubscribing, notifying the location entity must raise no LocationEvent
            // within 500 ms.
            controller.Provider.unsubscribe("anne", null);
            controller.Provider.notify("anne");
            Assert.False(location.WaitOne(500));
        }

        [Fact]
        public void AReplyWithAnErrorStatusThrowsAndTheConnectionGoesOn()
        {
            // The error status reaches the caller as an Exception whose message carries the status
            // code. The next call on the same provider must still work.
            var e = Assert.Throws<Exception>(() => controller.Provider.callMethod(ContextService.PublicMethod.GET_ITEM, "bob", "room"));
            Assert.Contains("404", e.Message);
            Assert.Equal("2.01", controller.Provider.getEntity("anne").getItem("room"));

            // A header value with a colon, a line without one and a repeated header are read past.
            byte[] reply = System.Text.Encoding.ASCII.GetBytes("SCAP/1.0 200 OK\nDate: 18:45:33\nX\nContent-Type: text/plain\nContent-Type: text/plain\nContent-Length: 2\n\nok");
            Assert.Equal("ok", new Core.solmeren.communication.context.SCAPReply(new MemoryStream(reply))._response_msg);
        }

        [Fact]
        public void ZipAndUnzipGiveBackTheFolder()
        {
            // The archive is opened and deleted under its bare name, so zip is expected to write
            // it to the current directory as the folder's name plus ".zip".
            string tmp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string name = "activity" + Guid.NewGuid().ToString("N");
            string folder = Path.Combine(tmp, name);
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "hello");
            // The bytes include 0 and 255, so a text-based copy would not bring them back
            // unchanged.
            File.WriteAllBytes(Path.Combine(folder, "sub", "data.bin"), new byte[] { 0, 200, 255, 1 });
            try
            {
                new Zipper().zip(folder);
                new Zipper().unZip(name + ".zip", Path.Combine(tmp, "out"));

                // Files come back under out/<name>, so the archive keeps the folder itself as its
                // top entry.
                Assert.Equal("hello", File.ReadAllText(Path.Combine(tmp, "out", name, "notes.txt")));
                Assert.Equal(new byte[] { 0, 200, 255, 1 }, File.ReadAllBytes(Path.Combine(tmp, "out", name, "sub", "data.bin")));
            }
            finally
            {
                // The archive is outside the temp folder and is removed separately, even when an
                // assert fails.
                File.Delete(name + ".zip");
                Directory.Delete(tmp, true);
            }
        }
    }
}
