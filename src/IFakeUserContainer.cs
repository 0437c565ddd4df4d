/*
 * Service that holds fake user entries, a friends list, an enabled flag and an active link id.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IFakeUserContainer : IServiceBase
{
    string ActiveLinkId { get; set; }
    bool IsEnabled { get; set; }
    List<string> Friends { get; }
    List<FakeUserEntry> FakeUsers { get; }
}
