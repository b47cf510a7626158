/*
 * An event that one application of an activity sends to the other applications of the same
 * activity (or to one of them, named by its service id in EndDestination). It travels as one
 * string, "sender|type|destination|value", which ParseEvent reads back.
 */
using System;

namespace Core.solmeren.state.application {
    public class IntraActivityEvent {
        private const char Separator = '|';

        private string sender_id;
        private string type;
        private string value;
        private string end_destination;

        public IntraActivityEvent(string sender_id, string type, string value, string end_destination) {
            this.sender_id = sender_id;
            this.type = type;
            this.value = value;
            this.end_destination = end_destination;
        }

        public string SenderId { get { return sender_id; } }
        public string Type { get { return type; } }
        public string Value { get { return value; } }

        /// <summary>The service id of the application the event is for; empty for every application.</summary>
        public string EndDestination { get { return end_destination; } }

        public static IntraActivityEvent ParseEvent(string s) {
            string[] parts = s.Split(new char[] { Separator }, 4);
            if (parts.Length < 4) {
                throw new FormatException("Not an intra-activity event: " + s);
            }
            return new IntraActivityEvent(parts[0], parts[1], parts[3], parts[2]);
        }

        public override string ToString() {
            return sender_id + Separator + type + Separator + end_destination + Separator + value;
        }
    }
}
