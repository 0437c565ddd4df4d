/*
 * Request records for guild flows. Request gives each one a requester id and a fresh Lifetime.
 * Invitation, entry and friendship requests add a guild id, the parties involved and a
 * RequestState, while HelpRequest tracks amounts of one resource.
 */
using System;
using Common.Models;
using System.Collections.Generic;

namespace Guilds.Models.Requests
{
    [Serializable]
    public abstract class Request
    {
		public Request() { Lifetime = new Lifetime(); }
        public UserId RequesterId { get; set; }

		public Lifetime Lifetime { get; set; }
    }    
    
    [Serializable]
    public class InvitationRequest : Request
    {
        public SId<Guild> InvitingGuildId { get; set; }
        public UserId InvitorId { get; set; }
        public UserId InviteeId { get; set; }
        public RequestState State { get; set; }
    }
	
	[Serializable]
    public class EntryRequest : Request
    {
        public SId<Guild> EntryGuildId { get; set; }
        public RequestState State { get; set; }
        public UserId SeizedByMemberId { get; set; }                                        
    }
    
    [Serializable]
    public class FriendshipRequest : Request
    {
        public SId<Guild> InvitingGuildId { get; set; }
        public UserId InvitorId { get; set; }
        public UserId InviteeId { get; set; }
        public RequestState State { get; set; }        
    }

    /// <summary>
    /// EnergyHelpModel counts a request finished once GivenAmount reaches RequestedAmount and looks
    /// up its definition by ResourceDefTypeId; HelpedUsersIds stays null until assigned.
    /// </summary>
    [Serializable]
    public class HelpRequest : Request
    {   
		public string ResourceDefTypeId { get; set; } 
		public int GivenAmount { get; set; }
		public int RequestedAmount { get; set; }
		public int AssignedAmount{ get; set; }  
		public List<string> HelpedUsersIds { get; set; }
	}
}
