/*
 * A user to invite into an activity. Its invite AML is a partial activity that holds only the new
 * participant; the server adds it to the activity named in the request.
 */
using System;
using System.Security;

namespace Core.solmeren.state
{
    public class Participant
    {
        private User user;

        public Participant(User user)
        {
            this.user = user;
        }

        public string toInviteAML()
        {
            return "<activity><meta><participants><person id=\"" + SecurityElement.Escape(user.Id) + "\"><name>" +
                SecurityElement.Escape(user.Name) + "</name></person></participants></meta></activity>";
        }
    }
}
